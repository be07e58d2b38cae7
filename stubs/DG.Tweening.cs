// Stand-in for the DOTween library: the scripts import it and use nothing from it.
namespace DG.Tweening
{
}
