// Stand-in for UniRx, which no registry serves: TitleUI imports its namespace, and System.Reactive
// does its work (StateManager's Subject; Subscribe(Action) from System.ObservableExtensions).
// A namespace exists only with a type in it, hence this empty one.
namespace UniRx {
    internal static class UniRxNamespace { }
}
