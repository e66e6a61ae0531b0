// Stand-in for the Facebook SDK's IFacebook namespace: GameManager names it and calls nothing in
// it. Compiled into the game's own project, where an empty namespace makes its `using` resolve.
namespace IFacebook
{
}
