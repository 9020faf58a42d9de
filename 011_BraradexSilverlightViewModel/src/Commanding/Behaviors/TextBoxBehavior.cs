/*
 * Runs the bound command when Enter is released in a TextBox. Attach and Detach extend the base
 * wiring by adding or removing a KeyUp handler. SetIsEnabled is left empty, so a text box gets no
 * enabled-state handling.
 */
using System.Windows.Controls;
using Braradex.Silverlight.ViewModel.Commanding.Contracts;
using System.Windows.Input;

namespace Braradex.Silverlight.ViewModel.Commanding.Behaviors
{
    public class TextBoxBehavior : CommandBehavior<TextBox>
    {
        public TextBoxBehavior(TextBox element, ICommandEvent command)
            : base(element, command)
        {
        }

        protected override void SetIsEnabled(TextBox element)
        {
            //IsEnabled not Applies to TextBox
        }

        public override void Attach()
        {
            base.Attach();
            this.GetElement().KeyUp += new KeyEventHandler(TextBoxBehavior_KeyUp);
        }

        private void TextBoxBehavior_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var textBox = sender as TextBox;
                // This runs before ElementExecuteCommand, so the command sees the text just typed
                // rather than an older bound value.
                textBox.Text = textBox.Text; //force bindings updating.
                ElementExecuteCommand(sender);
            }
        }

        public override void Detach()
        {
            base.Detach();
            // A new delegate still removes the handler, because delegates to the same method on
            // the same instance compare equal.
            this.GetElement().KeyUp -= new KeyEventHandler(TextBoxBehavior_KeyUp);
        }
    }
}
