// Stand-in for the DoozyUI library: the scripts import it and use nothing from it.
namespace DoozyUI
{
}
