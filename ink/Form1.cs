using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Windows.Forms;

namespace MyNote
{
	public class Form1 : System.Windows.Forms.Form
	{


		[AccessedThroughProperty("ToolBar1")]
		private ToolBar _ToolBar1;


		[AccessedThroughProperty("ImageList1")]
		private ImageList _ImageList1;


		[AccessedThroughProperty("ToolBarButton1")]
		private ToolBarButton _ToolBarButton1;


		[AccessedThroughProperty("ToolBarButton10")]
		private ToolBarButton _ToolBarButton10;


		[AccessedThroughProperty("InkEdit1")]
		private Microsoft.Ink.InkEdit _InkEdit1;


		[AccessedThroughProperty("ToolBarButton2")]
		private ToolBarButton _ToolBarButton2;


		[AccessedThroughProperty("ToolBarButton3")]
		private ToolBarButton _ToolBarButton3;


		[AccessedThroughProperty("ToolBarButton4")]
		private ToolBarButton _ToolBarButton4;


		[AccessedThroughProperty("ToolBarButton5")]
		private ToolBarButton _ToolBarButton5;


		[AccessedThroughProperty("ToolBarButton6")]
		private ToolBarButton _ToolBarButton6;


		[AccessedThroughProperty("ToolBarButton7")]
		private ToolBarButton _ToolBarButton7;


		[AccessedThroughProperty("ToolBarButton8")]
		private ToolBarButton _ToolBarButton8;


		[AccessedThroughProperty("ToolBarButton9")]
		private ToolBarButton _ToolBarButton9;


		[AccessedThroughProperty("BlackPen")]
		private ToolBarButton _BlackPen;

		/// <summary>
		/// Windows Forms clipboard calls and COM interop need a single-threaded apartment.
		/// </summary>
		[System.STAThread()]
		public static void Main()
		{
			Application.Run(new Form1());
		}

		public Form1()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		// Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// components holds ImageList1. Controls added to the form are disposed by
			// base.Dispose.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Assignments go through this setter so the TextChanged handler moves with the control and
		/// is never attached twice.
		/// </summary>
		internal virtual Microsoft.Ink.InkEdit InkEdit1
		{
			get
			{
				return _InkEdit1;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_InkEdit1 != null)
				{
					_InkEdit1.TextChanged -= new System.EventHandler(InkEdit1_TextChanged);
				}
				_InkEdit1 = value;
				if (_InkEdit1 != null)
				{
					_InkEdit1.TextChanged += new System.EventHandler(InkEdit1_TextChanged);
				}
			}
		}

		internal virtual ImageList ImageList1
		{
			get
			{
				return _ImageList1;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ImageList1 != null)
				{
				}
				_ImageList1 = value;
				if (_ImageList1 != null)
				{
				}
			}
		}

		/// <summary>
		/// The button click handler is wired here, not in InitializeComponent. Replacing the
		/// toolbar moves the handler to the new instance.
		/// </summary>
		internal virtual ToolBar ToolBar1
		{
			get
			{
				return _ToolBar1;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBar1 != null)
				{
					_ToolBar1.ButtonClick -= new System.Windows.Forms.ToolBarButtonClickEventHandler(ToolBar1_ButtonClick);
				}
				_ToolBar1 = value;
				if (_ToolBar1 != null)
				{
					_ToolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(ToolBar1_ButtonClick);
				}
			}
		}

		internal virtual ToolBarButton BlackPen
		{
			get
			{
				return _BlackPen;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_BlackPen != null)
				{
				}
				_BlackPen = value;
				if (_BlackPen != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton1
		{
			get
			{
				return _ToolBarButton1;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton1 != null)
				{
				}
				_ToolBarButton1 = value;
				if (_ToolBarButton1 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton2
		{
			get
			{
				return _ToolBarButton2;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton2 != null)
				{
				}
				_ToolBarButton2 = value;
				if (_ToolBarButton2 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton3
		{
			get
			{
				return _ToolBarButton3;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton3 != null)
				{
				}
				_ToolBarButton3 = value;
				if (_ToolBarButton3 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton4
		{
			get
			{
				return _ToolBarButton4;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton4 != null)
				{
				}
				_ToolBarButton4 = value;
				if (_ToolBarButton4 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton5
		{
			get
			{
				return _ToolBarButton5;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton5 != null)
				{
				}
				_ToolBarButton5 = value;
				if (_ToolBarButton5 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton6
		{
			get
			{
				return _ToolBarButton6;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton6 != null)
				{
				}
				_ToolBarButton6 = value;
				if (_ToolBarButton6 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton7
		{
			get
			{
				return _ToolBarButton7;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton7 != null)
				{
				}
				_ToolBarButton7 = value;
				if (_ToolBarButton7 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton8
		{
			get
			{
				return _ToolBarButton8;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton8 != null)
				{
				}
				_ToolBarButton8 = value;
				if (_ToolBarButton8 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton9
		{
			get
			{
				return _ToolBarButton9;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton9 != null)
				{
				}
				_ToolBarButton9 = value;
				if (_ToolBarButton9 != null)
				{
				}
			}
		}

		internal virtual ToolBarButton ToolBarButton10
		{
			get
			{
				return _ToolBarButton10;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ToolBarButton10 != null)
				{
				}
				_ToolBarButton10 = value;
				if (_ToolBarButton10 != null)
				{
				}
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Assigns the properties, not the fields, so the setters attach the event handlers.
		/// BlackPen starts pushed so one pen shows as selected before any click.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.InkEdit1 = new Microsoft.Ink.InkEdit();
			this.ImageList1 = new ImageList(this.components);
			this.ToolBar1 = new ToolBar();
			this.BlackPen = new ToolBarButton();
			this.ToolBarButton1 = new ToolBarButton();
			this.ToolBarButton2 = new ToolBarButton();
			this.ToolBarButton3 = new ToolBarButton();
			this.ToolBarButton4 = new ToolBarButton();
			this.ToolBarButton5 = new ToolBarButton();
			this.ToolBarButton6 = new ToolBarButton();
			this.ToolBarButton7 = new ToolBarButton();
			this.ToolBarButton8 = new ToolBarButton();
			this.ToolBarButton9 = new ToolBarButton();
			this.ToolBarButton10 = new ToolBarButton();
			this.SuspendLayout();
			this.InkEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.InkEdit1.BackColor = Color.FromArgb(255, 255, 192);
			this.InkEdit1.Location = new Point(0, 32);
			this.InkEdit1.Name = "InkEdit1";
			this.InkEdit1.Size = new Size(296, 248);
			this.InkEdit1.TabIndex = 0;
			this.InkEdit1.Text = "";
			this.ImageList1.ImageSize = new Size(16, 16);
			this.ImageList1.ImageStream = (ImageListStreamer)resources.GetObject("ImageList1.ImageStream");
			this.ImageList1.TransparentColor = Color.Transparent;
			this.ToolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.ToolBar1.Buttons.AddRange(new ToolBarButton[] {
																   this.BlackPen,
																   this.ToolBarButton1,
																   this.ToolBarButton2,
																   this.ToolBarButton3,
																   this.ToolBarButton4,
																   this.ToolBarButton5,
																   this.ToolBarButton6,
																   this.ToolBarButton7,
																   this.ToolBarButton8,
																   this.ToolBarButton9,
																   this.ToolBarButton10});
			this.ToolBar1.DropDownArrows = true;
			this.ToolBar1.ImageList = this.ImageList1;
			this.ToolBar1.Location = new Point(0, 0);
			this.ToolBar1.Name = "ToolBar1";
			this.ToolBar1.ShowToolTips = true;
			this.ToolBar1.Size = new Size(292, 28);
			this.ToolBar1.TabIndex = 1;
			this.BlackPen.ImageIndex = 0;
			this.BlackPen.Pushed = true;
			this.BlackPen.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.BlackPen.ToolTipText = "Select Black Pen";
			this.ToolBarButton1.ImageIndex = 1;
			this.ToolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.ToolBarButton1.ToolTipText = "Select Red Pen ";
			this.ToolBarButton2.ImageIndex = 2;
			this.ToolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.ToolBarButton2.ToolTipText = "Select Blue Pen";
			this.ToolBarButton3.ImageIndex = 3;
			this.ToolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.ToolBarButton3.ToolTipText = "Select Green Pen";
			this.ToolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.ToolBarButton5.ImageIndex = 4;
			this.ToolBarButton5.ToolTipText = "Copy to clipboard";
			this.ToolBarButton6.ImageIndex = 5;
			this.ToolBarButton6.ToolTipText = "Cut to clipboard";
			this.ToolBarButton7.ImageIndex = 6;
			this.ToolBarButton7.ToolTipText = "Paste from clipboard";
			this.ToolBarButton8.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.ToolBarButton9.ImageIndex = 7;
			this.ToolBarButton9.ToolTipText = "Mail contents";
			this.ToolBarButton10.ImageIndex = 8;
			this.ToolBarButton10.ToolTipText = "Create Task from Contents";
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(292, 266);
			this.Controls.Add(this.ToolBar1);
			this.Controls.Add(this.InkEdit1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "Form1";
			this.Text = "MyNote";
			this.ResumeLayout(false);
		}

		private void InkEdit1_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Makes the four pen toggles act as one exclusive group. Windows Forms flips a toggle on
		/// every click, so clicking the pen already in use would release it; this resets them from
		/// the current ink color instead.
		/// </summary>
		private void SetButtons()
		{
			// Indices 0 to 3 are the pen buttons. The loop releases them all before the matching
			// one is pushed again.
			int i = 0;
			do
			{
				this.ToolBar1.Buttons[i].Pushed = false;
				i = checked(i + 1);
			} while (i <= 3);
			// If ForeColor equals none of the four colors below, every pen button stays released.
			if (this.InkEdit1.ForeColor.Equals(Color.Black))
			{
				this.ToolBar1.Buttons[0].Pushed = true;
			}
			if (this.InkEdit1.ForeColor.Equals(Color.Red))
			{
				this.ToolBar1.Buttons[1].Pushed = true;
			}
			if (this.InkEdit1.ForeColor.Equals(Color.Blue))
			{
				this.ToolBar1.Buttons[2].Pushed = true;
			}
			if (this.InkEdit1.ForeColor.Equals(Color.Green))
			{
				this.ToolBar1.Buttons[3].Pushed = true;
			}
		}

		private void ToolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The index is the button's position in the order given to Buttons.AddRange, so
			// reordering that list changes which action runs. Positions 4 and 8 are separators and
			// match no case.
			int Index = this.ToolBar1.Buttons.IndexOf(e.Button);
			switch (Index)
			{
				case 0:
					this.InkEdit1.ForeColor = Color.Black;
					break;
				case 1:
					this.InkEdit1.ForeColor = Color.Red;
					break;
				case 2:
					this.InkEdit1.ForeColor = Color.Blue;
					break;
				case 3:
					this.InkEdit1.ForeColor = Color.Green;
					break;
				// SelectAll makes copy act on the whole note, not on the user's selection. The
				// whole note stays selected afterwards.
				case 5:
					this.InkEdit1.SelectAll();
					this.InkEdit1.Copy();
					break;
				// Empties the note onto the clipboard.
				case 6:
					this.InkEdit1.SelectAll();
					this.InkEdit1.Cut();
					break;
				// Inserts at the caret and replaces any current selection.
				case 7:
					this.InkEdit1.Paste();
					break;
				// Starts or connects to the mail client on every click.
				case 9:
					{
						Microsoft.Office.Interop.Outlook.ApplicationClass myObj = new Microsoft.Office.Interop.Outlook.ApplicationClass();
						Microsoft.Office.Interop.Outlook._MailItem myMessage = (Microsoft.Office.Interop.Outlook.MailItemClass)myObj.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
						// The first line becomes the subject, or an empty subject if the note has
						// no lines. The body still holds the whole text, first line included.
						myMessage.Subject = this.InkEdit1.Lines.Length > 0 ? this.InkEdit1.Lines[0] : "";
						myMessage.Body = this.InkEdit1.Text;
						// Only opens the item for the user; nothing is sent or saved here.
						myMessage.Display(System.Reflection.Missing.Value);
					}
					break;
				// Same as the mail case, but builds a task item.
				case 10:
					{
						Microsoft.Office.Interop.Outlook.ApplicationClass myObj = new Microsoft.Office.Interop.Outlook.ApplicationClass();
						Microsoft.Office.Interop.Outlook.TaskItem myMessage = (Microsoft.Office.Interop.Outlook.TaskItem)myObj.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olTaskItem);
						myMessage.Subject = this.InkEdit1.Lines.Length > 0 ? this.InkEdit1.Lines[0] : "";
						myMessage.Body = this.InkEdit1.Text;
						myMessage.Display(System.Reflection.Missing.Value);
						break;
					}
			}
			// Runs after every click, including copy, paste and mail, so a toggle flipped by the
			// click is always put back in line with the ink color.
			this.SetButtons();
		}
	}
}
