using System.Windows;
using System.Windows.Controls;

namespace AlroVel.TreeListViewControl.TreeListViewCustom
{
    /// <summary>
    /// Attached to a TextBox, pushes its Text binding to the source on every change instead of
    /// on focus loss, so filters follow the typing.
    /// </summary>
    public class TextChangedBehavior
    {
        public static readonly DependencyProperty UpdateSourceOnTextChangedProperty = DependencyProperty.RegisterAttached(
            "UpdateSourceOnTextChanged", typeof(bool), typeof(TextChangedBehavior),
            new PropertyMetadata(false, OnUpdateSourceOnTextChangedChanged));

        public static bool GetUpdateSourceOnTextChanged(DependencyObject obj) => (bool)obj.GetValue(UpdateSourceOnTextChangedProperty);

        public static void SetUpdateSourceOnTextChanged(DependencyObject obj, bool value) => obj.SetValue(UpdateSourceOnTextChangedProperty, value);

        private static void OnUpdateSourceOnTextChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBox textBox)
                return;
            textBox.TextChanged -= TextBoxTextChanged;
            if ((bool)e.NewValue)
                textBox.TextChanged += TextBoxTextChanged;
        }

        private static void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            ((TextBox)sender).GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }
    }
}
