/*
 * Builds a form with one DVNumeric set to two decimal places, quarter steps and a 0 to 10 range,
 * plus a label refreshed from Value on each ValueChanged, then runs the form on the STA thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.DetailView.Example
{
	/// <summary>
	/// Shows one DVNumeric on a form, with a label that follows its Value.
	/// </summary>
	internal class Program
	{
		[STAThread]
		private static void Main()
		{
			Form form = new Form();
			form.Text = "DVNumeric";
			form.ClientSize = new Size(220, 80);

			DVNumeric numeric = new DVNumeric();
			numeric.Bounds = new Rectangle(12, 12, 120, 22);
			numeric.DecimalPlaces = 2;
			numeric.Increment = 0.25m;
			numeric.Minimum = 0;
			numeric.Maximum = 10;

			Label label = new Label();
			label.Bounds = new Rectangle(12, 44, 200, 20);
			// Set once before subscribing, so the starting value shows.
			label.Text = "Value: " + numeric.Value;
			numeric.ValueChanged += delegate { label.Text = "Value: " + numeric.Value; };

			form.Controls.Add(numeric);
			form.Controls.Add(label);
			Application.Run(form);
		}
	}
}
