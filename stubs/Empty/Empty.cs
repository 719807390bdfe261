// Stand-in for DG.Tweening and Facebook.Unity: namespaces the scripts import and use nothing of.
namespace DG.Tweening { }
namespace Facebook.Unity { }
