// Stand-in for Microsoft.Xaml.Behaviors (the Microsoft.Xaml.Behaviors.Wpf package), written for this
// project: Behavior<T> and the attached collection Interaction.Behaviors that attaches it.
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors;

/// <summary>
/// A behaviour is a Freezable: held in a FreezableCollection set as a dependency property of its
/// element, it takes the element as inheritance context, so its bindings find the element's
/// DataContext and names (ElementName).
/// </summary>
public abstract class Behavior : Freezable {
  internal DependencyObject Target { get; private set; }

  internal virtual Type AssociatedType => typeof(DependencyObject);

  internal void Attach(DependencyObject obj) {
    if(Target != null) throw new InvalidOperationException("The behavior is already attached.");
    if(!AssociatedType.IsInstanceOfType(obj)) throw new InvalidOperationException($"{GetType().Name} cannot be attached to {obj.GetType().Name}.");
    Target = obj;
    OnAttached();
  }

  internal void Detach() {
    if(Target == null) return;
    OnDetaching();
    Target = null;
  }

  protected virtual void OnAttached() { }

  protected virtual void OnDetaching() { }

  protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
}

/// <summary>
/// A behaviour for elements of type T.
/// </summary>
public abstract class Behavior<T> : Behavior where T : DependencyObject {
  protected T AssociatedObject => (T)Target;

  internal override Type AssociatedType => typeof(T);
}

/// <summary>
/// The behaviours of one element; attaches what is added and detaches what is removed.
/// </summary>
public sealed class BehaviorCollection : FreezableCollection<Behavior> {
  private DependencyObject owner;
  private readonly List<Behavior> attached = new();

  public BehaviorCollection() {
    ((INotifyCollectionChanged)this).CollectionChanged += (s, e) => Update();
  }

  internal void Attach(DependencyObject obj) {
    owner = obj;
    Update();
  }

  private void Update() {
    if(owner == null) return;
    foreach(var behavior in attached.Where(x => !Contains(x)).ToList()) {
      behavior.Detach();
      attached.Remove(behavior);
    }
    foreach(var behavior in this.Where(x => !attached.Contains(x)).ToList()) {
      behavior.Attach(owner);
      attached.Add(behavior);
    }
  }

  protected override Freezable CreateInstanceCore() => new BehaviorCollection();
}

/// <summary>
/// Holds the attached property Interaction.Behaviors. XAML reads it through GetBehaviors and adds
/// to it; the dependency property has another name so that XAML does not try to set it.
/// </summary>
public static class Interaction {
  private static readonly DependencyProperty ShadowBehaviorsProperty =
    DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction),
      new PropertyMetadata(null));

  public static BehaviorCollection GetBehaviors(DependencyObject obj) {
    var behaviors = (BehaviorCollection)obj.GetValue(ShadowBehaviorsProperty);
    if(behaviors == null) {
      behaviors = new BehaviorCollection();
      // 依存関係プロパティに設定することで、要素が継承コンテキストになる
      obj.SetValue(ShadowBehaviorsProperty, behaviors);
      behaviors.Attach(obj);
    }
    return behaviors;
  }
}
