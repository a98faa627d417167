// Placeholder for the DOTween tween library (namespace DG.Tweening): not DOTween itself. The game's
// scripts name the namespace and call nothing in it.
namespace DG.Tweening { }
