/*
 * A menu item that takes its command and its shortcut label from a single KeyBinding, so the
 * shortcut shown matches the one bound.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MyNote.Views;

public class MenuItemKeyBinded : MenuItem {
    #region KeyBind property

    public static readonly DependencyProperty KeyBindProperty =
            DependencyProperty.Register(@"KeyBind", typeof(KeyBinding), typeof(MenuItemKeyBinded), new PropertyMetadata(new KeyBinding(), KeyBindPropertyChanged));

    public KeyBinding KeyBind {
        get => (KeyBinding)GetValue(KeyBindProperty);
        set => SetValue(KeyBindProperty, value);
    }

    private static void KeyBindPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        if (d is not MenuItemKeyBinded control) {
            return;
        }

        // Not called for the default value; a gesture that is not a KeyGesture leaves
        // InputGestureText null, while a Ctrl+S key gesture shows as its current-culture display
        // string.
        var keyBind = e.NewValue as KeyBinding;
        control.Command = keyBind?.Command;
        control.InputGestureText = ((keyBind?.Gesture as KeyGesture)?.GetDisplayStringForCulture(CultureInfo.CurrentCulture));
    }
    #endregion
}
