/*
 * Single-choice selector drawn as a vertical stack of toggle buttons, one per bound value, with a
 * label after them naming the chosen value. Bind must run first: it builds the buttons and selects
 * the given value. Clicks and the SelectedValue setter both go through ButtonClick, which stores
 * the value, sets the label, checks the chosen button and every one after it, and raises
 * ValueChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Velraren.Net.Console.Common;

namespace Velraren.Net.Console.Controls
{
	public partial class MultiButton : UserControl
	{
		private object _selectedValue;
		public object SelectedValue
		{
			get { return _selectedValue; }
			set
			{
				_selectedValue = value;
				// Only the first button whose Tag equals the value is selected; with no match the
				// field changes but the buttons, label and event stay as they were.
				foreach (ToggleButton button in _buttons)
				{
					if (button.Tag.Equals(value))
					{
						ButtonClick(button, new RoutedEventArgs());
						break;
					}
				}
			}
		}

		public event EventHandler ValueChanged;

		private readonly List<ToggleButton> _buttons = new List<ToggleButton>();
		private readonly Label _label = new Label();
		private readonly StackPanel _panel = new StackPanel();

		public MultiButton()
		{
			InitializeComponent();
		}

		public void Bind(IEnumerable values, object selected)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			if (selected == null)
			{
				throw new ArgumentNullException("selected");
			}

			const int buttonHeight = 10;
			// Each button is 10 taller than the one before: for three values they are 10, 20 and
			// 30 high, and the control's Height ends at 40.
			int height = buttonHeight;
			
			_panel.Orientation = Orientation.Vertical; 
			Content = _panel;

			ToggleButton selectedButton = null;
			foreach (object value in values)
			{
				var button = new ToggleButton
				{
					Tag = value,
					Height = height,
					VerticalAlignment = VerticalAlignment.Bottom,
					Style = (Style) Resources["ButtonStyle"]
				};
				button.Click += ButtonClick;
				button.MouseEnter += ButtonMouseEnter;
				button.MouseLeave += ButtonMouseLeave;
				if (object.Equals(value, selected))
				{
					selectedButton = button;
				}
				_buttons.Add(button);
				_panel.Children.Add(button);
				height += buttonHeight;
			}
			if (selectedButton == null)
			{
				throw new ArgumentException("selected value is not present in values collection");
			}
			Height = height;

			_label.VerticalAlignment = VerticalAlignment.Bottom;
			_label.Margin = new Thickness(10, 0, 0, 0);
			_panel.Children.Add(_label);

			// select button
			ButtonClick(selectedButton, new RoutedEventArgs());
		}

		private void InvokeValueChanged()
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}

		private void ButtonClick(object sender, RoutedEventArgs e)
		{
			var selectedButton = sender as ToggleButton;

			object value = selectedButton.Tag;
			_selectedValue = value;
			string label = value.ToString();
			if (value is Enum)
			{
				label = ResourceMapper.GetLocalizedEnum(value.GetType().Name, (int) value);
			}
			_label.Content = label;

			// Buttons before the chosen one are unchecked, and it and all later ones are checked:
			// choosing the second of four checks the second, third and fourth.
			bool check = false;
			foreach (ToggleButton button in _buttons)
			{
				if (button == selectedButton)
				{
					check = true;
				}
				button.IsChecked = check;
			}

			// Raised for programmatic selections too, including the initial one in Bind.
			InvokeValueChanged();
		}

		private void ButtonMouseLeave(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Arrow;
		}

		private void ButtonMouseEnter(object sender, MouseEventArgs e)
		{
			Cursor = Cursors.Hand;
		}
	}
}
