// Stand-in for the Boo.Lang namespace: GameScript names it in a using, and uses nothing from it.
namespace Boo.Lang{
}
