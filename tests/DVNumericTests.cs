/*
 * Tests DVNumeric by driving its inner TextBox and HScrollBar directly, then checking Value, the
 * shown text, layout and passed-on events. Each test gets a fresh form and control from the
 * constructor, and m_changes counts ValueChanged raises. Dispose frees the form, which frees the
 * control with it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Renvaren.Controls.DetailView.Tests
{
	public class DVNumericTests: IDisposable
	{
		private Form		m_form = new Form();
		private DVNumeric	m_numeric = new DVNumeric();
		private TextBox		m_textBox;
		private HScrollBar	m_hScrollBar;
		private int			m_changes;

		public DVNumericTests()
		{
			m_numeric.Bounds = new Rectangle(0, 0, 100, 20);
			m_numeric.ValueChanged += delegate { m_changes++; };
			m_form.Controls.Add(m_numeric);
			// Single throws unless exactly one child of that type exists.
			m_textBox = m_numeric.Controls.OfType<TextBox>().Single();
			m_hScrollBar = m_numeric.Controls.OfType<HScrollBar>().Single();
		}

		public void Dispose()
		{
			m_form.Dispose();
		}

		[Fact]
		public void TypingSetsValueClampedToBounds()
		{
			m_numeric.Minimum = -5;
			m_numeric.Maximum = 10;
			m_textBox.Text = "7";
			Assert.Equal(7m, m_numeric.Value);
			Assert.Equal(1, m_changes);
			// 12 is above Maximum 10, so Value becomes 10 while the typed text stays as entered.
			m_textBox.Text = "12";
			Assert.Equal(10m, m_numeric.Value);
			Assert.Equal("12", m_textBox.Text);
			m_textBox.Text = "-8";
			Assert.Equal(-5m, m_numeric.Value);
		}

		[Fact]
		public void UnparsableOrEmptyTextKeepsValue()
		{
			m_textBox.Text = "3";
			m_textBox.Text = "abc";
			Assert.Equal(3m, m_numeric.Value);
			m_textBox.Text = "";
			Assert.Equal(3m, m_numeric.Value);
			Assert.Equal(1, m_changes);
		}

		[Fact]
		public void ArrowsStepByIncrementAndStopAtBounds()
		{
			m_numeric.Maximum = 6;
			m_numeric.Increment = 0.5m;
			m_numeric.Value = 5;
			// Setting the bar to 1 acts as one up press: Value goes from 5 to 5.5 and the bar
			// returns to 0, so the next set to 1 is again a change.
			m_hScrollBar.Value = 1;
			Assert.Equal(5.5m, m_numeric.Value);
			Assert.Equal(0, m_hScrollBar.Value);
			// Two more presses: 5.5 to 6, then 6.5 is held at Maximum 6.
			m_hScrollBar.Value = 1;
			m_hScrollBar.Value = 1;
			Assert.Equal(6m, m_numeric.Value);
			m_numeric.Value = 0.25m;
			// 0.25 minus 0.5 gives -0.25, which stops at 0.
			m_hScrollBar.Value = -1;
			Assert.Equal(0m, m_numeric.Value);
			Assert.Equal(0, m_hScrollBar.Value);
		}

		[Fact]
		public void ValueSetInCodeIsShownSelectedAndNotClamped()
		{
			m_numeric.DecimalPlaces = 2;
			// With two decimals 1.456 shows as "1.46", and all four characters are selected.
			m_numeric.Value = 1.456m;
			Assert.Equal("1.46", m_textBox.Text);
			Assert.Equal(0, m_textBox.SelectionStart);
			Assert.Equal(4, m_textBox.SelectionLength);
			// A value set in code is kept as given, not clamped, and shown with two decimals.
			m_numeric.Value = 500;
			Assert.Equal(500m, m_numeric.Value);
			Assert.Equal("500.00", m_textBox.Text);
		}

		[Fact]
		public void FontIsTheOneTheTextBoxShows()
		{
			Font font = new Font(FontFamily.GenericMonospace, 14);
			m_numeric.Font = font;
			Assert.Equal(font, m_numeric.Font);
			Assert.Equal(font, m_textBox.Font);
		}

		[Fact]
		public void ResizeLaysOutTextBoxAndArrows()
		{
			m_numeric.Size = new Size(120, 30);
			Assert.Equal(new Rectangle(0, 0, 120 - DetailView.UpDownButtonWidth, 30), m_textBox.Bounds);
			Assert.Equal(new Rectangle(120 - DetailView.UpDownButtonWidth, 0, DetailView.UpDownButtonWidth, 30), m_hScrollBar.Bounds);
		}

		[Fact]
		public void KeyAndFocusEventsOfTheTextBoxArePassedOn()
		{
			Button other = new Button();
			m_form.Controls.Add(other);
			m_form.Show();
			// Focus starts on another control, so focusing the text box raises a fresh GotFocus on
			// DVNumeric.
			other.Focus();
			string events = "";
			m_numeric.GotFocus += delegate { events += "got "; };
			m_numeric.LostFocus += delegate { events += "lost "; };
			m_numeric.KeyDown += delegate { events += "key"; };
			m_textBox.Focus();
			Assert.True(m_numeric.Focused);
			other.Focus();
			// OnKeyDown is protected, so reflection raises KeyDown on the text box as a key press
			// would.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(m_textBox, new object[] {new KeyEventArgs(Keys.A)});
			Assert.Equal("got lost key", events);
		}

		[Fact]
		public void ClosingAndDisposingTheFormThrowsNothing()
		{
			// Showing first creates the handles, so Close and Dispose run through a full teardown.
			m_form.Show();
			m_form.Close();
			m_form.Dispose();
			Assert.True(m_numeric.IsDisposed);
		}
	}
}
