using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Linq;

namespace CalleNia
{
    /// <summary>
    /// ZentevikNumUpDownWpf.cs : A numeric textbox to enter a numeric value. You may also use increment or decrement buttons to change the numeric value.  
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_IncrementButton", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_DecrementButton", Type = typeof(RepeatButton))]
    public class ZentevikNumUpDownWpf : TextBox
    {
        /// <summary>
        /// These names must match the TemplatePart attributes above and the part names in the
        /// control template.
        /// </summary>
        private const string TextBoxPartName = "PART_TextBox";
        private const string IncrementButtonPartName = "PART_IncrementButton";
        private const string DecrementButtonPartName = "PART_DecrementButton";
        private TextBox textBox;
        private RepeatButton incrementButton;
        private RepeatButton decrementButton;

        private static DependencyPropertyKey HasTextPropertyKey = DependencyProperty.RegisterReadOnly("HasText", typeof(bool), typeof(ZentevikNumUpDownWpf), new PropertyMetadata());

        private static DependencyProperty HasTextProperty;

        public static readonly DependencyProperty MaximumProperty;
        public static readonly DependencyProperty DefaultValueProperty;
        public static readonly DependencyProperty MinimumProperty;

        /// <summary>
        /// Initializes static members of the <see cref="ZentevikNumUpDownWpf"/> class.
        /// </summary>
        static ZentevikNumUpDownWpf()
        {
            // Makes WPF look up a default style keyed by this type; its template supplies the
            // PART_ children looked up in OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZentevikNumUpDownWpf), new FrameworkPropertyMetadata(typeof(ZentevikNumUpDownWpf)));

            // Static field initializers run before this constructor body, so HasTextPropertyKey is
            // already registered here.
            HasTextProperty = HasTextPropertyKey.DependencyProperty;

            // The default range is 0 to 9999999, with a default value of 0.
            MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(ZentevikNumUpDownWpf), new UIPropertyMetadata(0));

            DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(int), typeof(ZentevikNumUpDownWpf), new UIPropertyMetadata(0));

            MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(ZentevikNumUpDownWpf), new UIPropertyMetadata(9999999));
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each template part is optional: a missing one leaves its field null and its handler
            // unattached.
            this.textBox = this.GetTemplateChild(TextBoxPartName) as TextBox;
            if (this.textBox != null)
            {
                // Subscribing before the correction below means the replacement text also passes
                // through TextBox_TextChanged.
                this.textBox.TextChanged += this.TextBox_TextChanged;
                this.textBox.LostFocus += this.TextBox_LostFocus;
                // Empty or non-digit starting text is replaced by the default, after the default
                // is clamped into range.
                if (!this.IsInputCorrect())
                {
                    this.textBox.Text = this.DetermineDefaultValue().ToString();
                }
            }

            this.incrementButton = this.GetTemplateChild(IncrementButtonPartName) as RepeatButton;
            if (this.incrementButton != null)
            {
                this.incrementButton.Click += this.IncrementButton_OnClick;
            }

            this.decrementButton = this.GetTemplateChild(DecrementButtonPartName) as RepeatButton;
            if (this.decrementButton != null)
            {
                this.decrementButton.Click += this.DecrementButton_OnClick;
            }
        }

        /// <summary>
        /// This function evaluates the default state of the numeric textbox and keeps the default value within the allowed range.
        /// </summary>
        /// <returns></returns>
        private int DetermineDefaultValue()
        {
            // Clamping writes back to DefaultValue, so the property itself changes: with Minimum 0
            // and Maximum 100, 150 becomes 100 and -5 becomes 0.
            if (this.DefaultValue <= this.Minimum)
            {
                this.DefaultValue = this.Minimum;
                return this.Minimum;
            }
            else if (this.DefaultValue >= this.Maximum)
            {
                this.DefaultValue = this.Maximum;
                return this.Maximum;
            }
            else
            {
                return this.DefaultValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has text.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has text; otherwise, <c>false</c>.
        /// </value>
        public bool HasText
        {
            get { return (bool)this.GetValue(HasTextProperty); }
            private set { this.SetValue(HasTextPropertyKey, value); }
        }
        
        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>
        /// The maximum.
        /// </value>
        public int Maximum
        {
            get { return (int)this.GetValue(MaximumProperty); }

            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>
        /// The minimum.
        /// </value>
        public int Minimum
        {
            get { return (int)this.GetValue(MinimumProperty); }

            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public int DefaultValue
        {
            get { return (int)this.GetValue(DefaultValueProperty); }

            set { this.SetValue(DefaultValueProperty, value); }
        }

        /// <summary>
        /// Events are run if the text box was changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.HasText = this.Text.Length > 0;

            // Empty or non-digit text clears the box. That assignment raises TextChanged again,
            // and the nested call meets empty text, so an empty box stays empty.
            if (!this.IsInputCorrect())
            {
                this.textBox.Text = string.Empty;
                return;  
            }
            
            // char.IsNumber also accepts numeric characters such as '²' that Convert.ToInt32
            // rejects, so FormatException is still possible here.
            try
            {
                var enteredValue = Convert.ToInt32(this.textBox.Text);

                // Out-of-range values snap to the nearer bound; below Minimum this waits until the
                // box loses keyboard focus, so partly typed values survive. The rewrite re-enters
                // this handler with an in-range value, which is left alone.
                if (enteredValue > this.Maximum)
                {
                    this.textBox.Text = this.Maximum.ToString();
                }
                else if (enteredValue < this.Minimum && !this.textBox.IsKeyboardFocused)
                {
                    this.textBox.Text = this.Minimum.ToString();
                }
            }
            catch (OverflowException)
            {
                // Digit strings beyond the int range, such as "3000000000" (past 2147483647), fall
                // back to DefaultValue rather than to Maximum.
                this.textBox.Text = this.DefaultValue.ToString();
            }
            catch (FormatException)
            {
                this.textBox.Text = this.DefaultValue.ToString();
            }
        }

        /// <summary>
        /// Raises a value below Minimum to Minimum once the text box loses focus.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            int enteredValue;
            if (this.IsInputCorrect() && int.TryParse(this.textBox.Text, out enteredValue) && enteredValue < this.Minimum)
            {
                this.textBox.Text = this.Minimum.ToString();
            }
        }

        /// <summary>
        /// Examines whether textbox has text made of numeric characters only.
        /// </summary>
        /// <returns>'true' if textbox is not empty and has only numeric characters; otherwise 'false'.</returns>
        private bool IsInputCorrect()
        {
            return !string.IsNullOrEmpty(this.textBox.Text) && this.textBox.Text.All(c => (char.IsNumber(c)));
        }

        /// <summary>
        /// Increment of 1 in the value of the numeric text box. If the Increment causes a number to go beyound the 'Minimum' and 'Maximum' allowed. Then the text shall still show the Minimum or Maximum.
        /// </summary>
        /// <param name="sender">The object which was probably clicked.</param>
        /// <param name="e">Click event object handler.</param>
        private void IncrementButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textBox.Text))
            {
                try
                {
                    var enteredValue = Convert.ToInt32(this.textBox.Text);

                    // A value at or past a bound snaps to it without stepping: with Maximum 10,
                    // "10" stays "10" and "15" becomes "10". A value below Minimum becomes
                    // Minimum.
                    if (enteredValue >= this.Maximum || enteredValue < this.Minimum)
                    {
                        if(enteredValue >= this.Maximum)
                        {
                            this.textBox.Text = this.Maximum.ToString();
                        }
                        else if(enteredValue < this.Minimum)
                        {
                            this.textBox.Text = this.Minimum.ToString();
                        }
                        
                        return;
                    }

                    // Here the value is below Maximum, so adding 1 cannot overflow and cannot pass
                    // Maximum.
                    this.textBox.Text = Convert.ToString(enteredValue + 1);
                }
                catch (OverflowException)
                {
                    this.textBox.Text = this.DefaultValue.ToString();
                }
                catch (FormatException)
                {
                    this.textBox.Text = this.DefaultValue.ToString();
                }
            }
            else
            {
                // An empty box stays empty; the button does not seed a value.
                this.textBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Decrement of 1 in the value of the numeric text box. If the decrement causes a number to go beyound the 'Minimum' and 'Maximum' allowed. Then the text shall still show the Minimum or Maximum.
        /// </summary>
        /// <param name="sender">The object which was probably clicked.</param>
        /// <param name="e">Click event object handler.</param>
        private void DecrementButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textBox.Text))
            {
                try
                {
                    var enteredValue = Convert.ToInt32(this.textBox.Text);

                    // Mirrors the increment check: at or below Minimum snaps to Minimum, and above
                    // Maximum snaps to Maximum.
                    if (enteredValue > Maximum || enteredValue <= Minimum)
                    {
                        if (enteredValue > Maximum)
                        {
                            this.textBox.Text = this.Maximum.ToString();
                        }
                        else if (enteredValue <= Minimum)
                        {
                            this.textBox.Text = this.Minimum.ToString();
                        }

                        return;
                    }

                    // Here the value is above Minimum, so subtracting 1 stays at or above Minimum.
                    this.textBox.Text = Convert.ToString(enteredValue - 1);
                }
                catch (OverflowException)
                {
                    this.textBox.Text = this.DefaultValue.ToString();
                }
                catch (FormatException)
                {
                    this.textBox.Text = this.DefaultValue.ToString();
                }
            }
            else
            {
                // As with increment, empty text is left empty.
                this.textBox.Text = string.Empty;
            }
        }
    }
}
