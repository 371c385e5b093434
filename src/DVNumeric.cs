using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.DetailView
{
	internal class DVNumeric: System.Windows.Forms.Control
	{
		private	TextBox		m_textBox = null;
		private HScrollBar	m_hScrollBar = null;
		private int			m_decimalPlaces;
		private string		m_format = "0.";

		private readonly int UpDownWidth = DetailView.UpDownButtonWidth;
		
		public DVNumeric()
		{
			// Zero matches the field's default, so this setter does nothing here; any other value
			// would run OnValueChanged before m_textBox exists.
			DecimalPlaces = 0;
			m_textBox				= new TextBox();
			// Multiline lets the text box take the full control height instead of sizing itself to
			// its font.
			m_textBox.Multiline		= true;
			m_textBox.BorderStyle	= BorderStyle.FixedSingle;
			m_textBox.Location		= new Point(0,0);
			m_textBox.Size			= new Size(Width-UpDownWidth, Height);
			m_textBox.Text			= "0";
			m_textBox.TextChanged	+= new System.EventHandler(m_textBox_Changed);

			m_hScrollBar			= new HScrollBar();
			m_hScrollBar.LargeChange = 1;
			m_hScrollBar.SmallChange = 1;
			m_hScrollBar.Minimum	 = -1;
			m_hScrollBar.Maximum	 = 2;
			m_hScrollBar.ValueChanged += new System.EventHandler(OnScroll);
			m_hScrollBar.Bounds		= new Rectangle(Width-UpDownWidth, 0, UpDownWidth, Height);

			m_textBox.KeyDown		+= new KeyEventHandler(m_textBox_KeyDown);
			m_textBox.KeyPress		+= new KeyPressEventHandler(m_textBox_KeyPress);
			m_textBox.KeyUp			+= new KeyEventHandler(m_textBox_KeyUp);
			m_textBox.GotFocus		+= new EventHandler(m_textBox_GotFocus);
			m_textBox.LostFocus		+= new EventHandler(m_textBox_LostFocus);

			Controls.Add(m_hScrollBar);
			Controls.Add(m_textBox);
			m_textBox.BringToFront();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_textBox != null)
				{
					m_textBox.Dispose();
					m_textBox = null;
				}
				if(m_hScrollBar != null)
				{
					m_hScrollBar.Dispose();
					m_hScrollBar = null;
				}
			}
			base.Dispose(disposing);
		}

		public override Font Font
		{
			get {return base.Font;}
			set	{base.Font = value;}
		}

		public HorizontalAlignment	TextAlign
		{
			get {return m_textBox.TextAlign;}
			set	{m_textBox.TextAlign = value;}
		}

		public int DecimalPlaces
		{
			get {return m_decimalPlaces;}
			set	
			{
				if(m_decimalPlaces != value)
				{
					m_decimalPlaces = value;
					// Builds "0." plus one "0" per place; with 2 places, 1.456 shows as "1.46".
					m_format = "0.";
					for(int i=0; i<m_decimalPlaces; i++)
					{
						m_format += "0";
					}
					OnValueChanged(EventArgs.Empty);
				}
			}
		}

		bool m_bChanging;
		private void m_textBox_Changed(object sender, EventArgs e)
		{
			// The guard keeps OnValueChanged from rewriting the text and resetting the selection
			// while the user types.
			if(!m_bChanging)
			{
				m_bChanging = true;
				try
				{
					// Empty or unparsable text throws and is ignored, so Value keeps its last good
					// number.
					decimal decVal = Convert.ToDecimal(m_textBox.Text);
					if(decVal < Minimum)						
						decVal = Minimum;
					else if(decVal > Maximum)
						decVal = Maximum;
					Value = decVal;
				}
				catch
				{
				}
				m_bChanging = false;
			}
		}

		event System.EventHandler m_valueChanged;
		public event System.EventHandler ValueChanged
		{
			add 
			{
				m_valueChanged += value;
			}
			remove
			{
				m_valueChanged -= value;
			}
		}

		bool m_bInChange;
		private void OnScroll(object sender, System.EventArgs e)
		{
			if(!m_bInChange)
			{
				m_bInChange = true;
				// An arrow click moves the scroll bar from 0 to -1 or 1; with Value 5 and
				// Increment 0.5, the right arrow gives 5.5.
				decimal decVal = Value + m_hScrollBar.Value * this.Increment;
				// Resetting to 0 lets the next click register; the change re-enters OnScroll,
				// which the m_bInChange guard ignores.
				m_hScrollBar.Value = 0;
				if(decVal < this.Minimum)						
					decVal = Minimum;
				else if(decVal > Maximum)
					decVal = Maximum;
				Value = decVal;
				m_bInChange = false;
			}
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if(!m_bChanging)
			{
				m_bChanging = true;
				m_textBox.Text = m_Value.ToString(m_format);
				m_textBox.SelectionStart = 0;
				// Selecting all text means the next keystroke replaces the shown number.
				m_textBox.SelectionLength = m_textBox.Text.Length;
				m_bChanging = false;
			}
			// Listeners are notified even when the text was not rewritten.
			if(m_valueChanged != null)
				m_valueChanged(this, EventArgs.Empty);
		}
	
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			m_textBox.Size = new Size(Width-UpDownWidth, Height);
			m_hScrollBar.Bounds = new Rectangle(Width-UpDownWidth, 0, UpDownWidth, Height);
		}

		decimal m_Value;
		/// <summary>
		/// Setting Value directly is not clamped; only typing and the arrows enforce Minimum and
		/// Maximum.
		/// </summary>
		public decimal Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value  = value;
				OnValueChanged(EventArgs.Empty);
			}
		}

		decimal m_Minimum;
		public decimal Minimum
		{
			get {return m_Minimum;}
			set	
			{
				m_Minimum = value;
			}
		}

		decimal m_Maximum = 100;	// Gets or sets the upper limit.
		public decimal Maximum
		{
			get {return m_Maximum;}
			set	
			{
				m_Maximum = value;
			}
		}

		decimal	m_Increment	= 1;
		public decimal Increment
		{
			get {return m_Increment;}
			set	{m_Increment = value;}
		}


		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			m_textBox.Focus();
			m_textBox.SelectionStart = 0;
			m_textBox.SelectionLength = m_textBox.Text.Length;
		}

		/// <summary>
		/// Gets whether the <see cref="T:System.Windows.Forms.Control"/> has input focus. Read Only.
		/// </summary>
		/// <value><b>true</b> if the control has focus; otherwise false.</value>
		/// <remarks>    
		/// <para>
		/// The Focused property enables you to identify whether a specific 
		/// <see cref="T:System.Windows.Forms.Control"/> has the focus.  A <b>Control</b> may have focus, 
		/// if the <see cref="ContainerControl"/> or <see cref="Form"/> that contains the <b>Control</b> 
		/// has focus, and the <b>Control</b> itself receives focus.  
		/// </para> 
		/// <para>
		/// The <see cref="GotFocus"/> and <see cref="LostFocus"/> events occur when a 
		/// specific <b>Control</b> is entered and exited.  Note that these 
		/// events are not triggered when the <see cref="ContainerControl"/> or 
		/// <see cref="Form"/> containing the <b>Control</b> is entered or 
		/// exited.  The ContainerControl and Form have their own set of focus events.
		/// </para>
		/// </remarks>
		public bool Focused
		{
			get {return (m_textBox.Focused || base.Focused);}
		}
		
		/// <summary>
		/// Key and focus events from the inner text box are passed on so handlers on this control
		/// see them.
		/// </summary>
		private void	m_textBox_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void	m_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void	m_textBox_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void m_textBox_GotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void m_textBox_LostFocus(object sender, EventArgs e)
		{
			OnLostFocus(e);
		}
	}
}
