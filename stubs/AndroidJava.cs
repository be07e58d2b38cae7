// Stand-in for Unity's Android bridge and the game's ad, billing and store SDK: prints each call and answers at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored here, unlike Unity, which loads that Java class.
        /// </summary>
        public AndroidJavaClass(string className)
        {
        }
    }

    public class AndroidJavaObject
    {
        public static bool paid;

        static readonly Dictionary<string, (string callback, string value)> answers = new Dictionary<string, (string, string)>
        {
            ["check_Budan_Now"] = ("GetBudanCallback", "0"),
            ["show_Ex_Dialog"] = ("GetEx_ID", "0"),
            ["get_Show_Video_Button"] = ("GetValueOfVideoCallback", "1"),
            ["get_Show_Cm_Button"] = ("GetValueOfCommentCallback", "1"),
            ["get_Show_Hutui_Button"] = ("GetValueOfHutuiCallback", "1"),
            ["show_Inter_Video_Ad"] = ("GetVideoCallback", "true"),
            ["show_Cm_Dialog"] = ("GetCmCallback", "true"),
            ["get_UI_Type"] = ("GetUIType", "0"),
            ["get_NoTest_BL"] = ("GetPercentCallback", "0"),
            ["get_Show_Ad_Level"] = ("GetShowAdsLevel", "0"),
        };

        public T GetStatic<T>(string fieldName) where T : new()
        {
            // Gives a new T for any field name, unlike Unity, which reads the named Java static
            // field.
            return new T();
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(string.Join(" ", new object[] { "SDK", methodName }.Concat(args)));
            if (methodName == "SDKPay")
            {
                Answer("GetPayCallback", paid ? "true" : "false");
            }
            else if (answers.TryGetValue(methodName, out var answer))
            {
                Answer(answer.callback, answer.value);
            }
        }

        static void Answer(string methodName, string value)
        {
            GameObject.Find("Main Camera")?.SendMessage(methodName, value);
        }
    }
}
