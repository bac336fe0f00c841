/*
 * A small Windows Forms note window: an InkEdit control fills the area below a flat toolbar, and
 * toolbar clicks drive all its actions. ToolBar1_ButtonClick picks an action by the clicked
 * button's position in the toolbar: the first four buttons set the ink colour, the next group
 * copies, cuts or pastes, and the last two pass the text to Outlook as a mail or a task. After
 * every click SetButtons works out which colour toggle is pushed from InkEdit1.ForeColor, so the
 * toolbar follows the control rather than the click. The property setters wire up event handlers
 * when InitializeComponent assigns the controls, so handlers run only after that assignment.
 */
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


		[AccessedThroughProperty("RedPen")]
		private ToolBarButton _RedPen;


		[AccessedThroughProperty("CreateTask")]
		private ToolBarButton _CreateTask;


		[AccessedThroughProperty("InkEdit1")]
		private Microsoft.Ink.InkEdit _InkEdit1;


		[AccessedThroughProperty("BluePen")]
		private ToolBarButton _BluePen;


		[AccessedThroughProperty("GreenPen")]
		private ToolBarButton _GreenPen;


		[AccessedThroughProperty("PenSeparator")]
		private ToolBarButton _PenSeparator;


		[AccessedThroughProperty("CopyAll")]
		private ToolBarButton _CopyAll;


		[AccessedThroughProperty("CutAll")]
		private ToolBarButton _CutAll;


		[AccessedThroughProperty("PasteText")]
		private ToolBarButton _PasteText;


		[AccessedThroughProperty("ClipboardSeparator")]
		private ToolBarButton _ClipboardSeparator;


		[AccessedThroughProperty("MailContents")]
		private ToolBarButton _MailContents;


		[AccessedThroughProperty("BlackPen")]
		private ToolBarButton _BlackPen;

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
			// Only an explicit Dispose call releases the container, which owns ImageList1 because
			// it was constructed with this.components.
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
		/// The setter unhooks TextChanged from the previous control before storing the new one, so
		/// reassigning never leaves two subscriptions or a handler on a detached control.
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
				_ImageList1 = value;
			}
		}

		/// <summary>
		/// Assigning ToolBar1 in InitializeComponent is what connects ToolBar1_ButtonClick; a
		/// toolbar swapped in later is rewired the same way and the old one is unhooked.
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
				_BlackPen = value;
			}
		}

		internal virtual ToolBarButton RedPen
		{
			get
			{
				return _RedPen;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_RedPen = value;
			}
		}

		internal virtual ToolBarButton BluePen
		{
			get
			{
				return _BluePen;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_BluePen = value;
			}
		}

		internal virtual ToolBarButton GreenPen
		{
			get
			{
				return _GreenPen;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_GreenPen = value;
			}
		}

		internal virtual ToolBarButton PenSeparator
		{
			get
			{
				return _PenSeparator;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_PenSeparator = value;
			}
		}

		internal virtual ToolBarButton CopyAll
		{
			get
			{
				return _CopyAll;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_CopyAll = value;
			}
		}

		internal virtual ToolBarButton CutAll
		{
			get
			{
				return _CutAll;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_CutAll = value;
			}
		}

		internal virtual ToolBarButton PasteText
		{
			get
			{
				return _PasteText;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_PasteText = value;
			}
		}

		internal virtual ToolBarButton ClipboardSeparator
		{
			get
			{
				return _ClipboardSeparator;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ClipboardSeparator = value;
			}
		}

		internal virtual ToolBarButton MailContents
		{
			get
			{
				return _MailContents;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_MailContents = value;
			}
		}

		internal virtual ToolBarButton CreateTask
		{
			get
			{
				return _CreateTask;
				}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_CreateTask = value;
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The AddRange order fixes each button's index, and ToolBar1_ButtonClick and SetButtons
		/// both depend on it: pens at 0 to 3, separators at 4 and 8, clipboard at 5 to 7, Outlook
		/// at 9 and 10. ImageIndex values point into the image strip loaded from the form's
		/// resources.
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
			this.RedPen = new ToolBarButton();
			this.BluePen = new ToolBarButton();
			this.GreenPen = new ToolBarButton();
			this.PenSeparator = new ToolBarButton();
			this.CopyAll = new ToolBarButton();
			this.CutAll = new ToolBarButton();
			this.PasteText = new ToolBarButton();
			this.ClipboardSeparator = new ToolBarButton();
			this.MailContents = new ToolBarButton();
			this.CreateTask = new ToolBarButton();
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
																   this.RedPen,
																   this.BluePen,
																   this.GreenPen,
																   this.PenSeparator,
																   this.CopyAll,
																   this.CutAll,
																   this.PasteText,
																   this.ClipboardSeparator,
																   this.MailContents,
																   this.CreateTask});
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
			this.RedPen.ImageIndex = 1;
			this.RedPen.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.RedPen.ToolTipText = "Select Red Pen ";
			this.BluePen.ImageIndex = 2;
			this.BluePen.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.BluePen.ToolTipText = "Select Blue Pen";
			this.GreenPen.ImageIndex = 3;
			this.GreenPen.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.GreenPen.ToolTipText = "Select Green Pen";
			this.PenSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.CopyAll.ImageIndex = 4;
			this.CopyAll.ToolTipText = "Copy to clipboard";
			this.CutAll.ImageIndex = 5;
			this.CutAll.ToolTipText = "Cut to clipboard";
			this.PasteText.ImageIndex = 6;
			this.PasteText.ToolTipText = "Paste from clipboard";
			this.ClipboardSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.MailContents.ImageIndex = 7;
			this.MailContents.ToolTipText = "Mail contents";
			this.CreateTask.ImageIndex = 8;
			this.CreateTask.ToolTipText = "Create Task from Contents";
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
		/// Clears all four colour toggles, then pushes the one whose colour equals
		/// InkEdit1.ForeColor; if the colour matches none of them, all four stay released.
		/// </summary>
		private void SetButtons()
		{
			int i = 0;
			// The loop covers i = 0 through 3, which only holds while the four pen toggles are the
			// first four buttons.
			do
			{
				this.ToolBar1.Buttons[i].Pushed = false;
				i++;
			} while (i <= 3);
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
			// Separators at 4 and 8 and any index not listed have no case, so such clicks only
			// reach SetButtons.
			int index = this.ToolBar1.Buttons.IndexOf(e.Button);
			switch (index)
			{
				// Toggle buttons flip their own Pushed state when clicked. For example, clicking
				// an already pushed BlackPen releases it, and SetButtons then pushes it again
				// because ForeColor is still black.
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
				// SelectAll comes first so Copy and Cut take the whole note instead of the current
				// selection; after a cut the control is left empty.
				case 5:
					this.InkEdit1.SelectAll();
					this.InkEdit1.Copy();
					break;
				case 6:
					this.InkEdit1.SelectAll();
					this.InkEdit1.Cut();
					break;
				case 7:
					// Paste has no SelectAll, so it inserts at the caret or replaces whatever is
					// already selected.
					this.InkEdit1.Paste();
					break;
				case 9:
					{
						// Starts or attaches to Outlook through COM and creates a new mail item;
						// this fails if Outlook is not available.
						Microsoft.Office.Interop.Outlook.ApplicationClass myObj = new Microsoft.Office.Interop.Outlook.ApplicationClass();
						Microsoft.Office.Interop.Outlook._MailItem myMessage = (Microsoft.Office.Interop.Outlook.MailItemClass)myObj.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
						// The first line becomes the subject, or an empty subject when there are
						// no lines; the body is the full text.
						myMessage.Subject = this.InkEdit1.Lines.Length > 0 ? this.InkEdit1.Lines[0] : "";
						myMessage.Body = this.InkEdit1.Text;
						// Display opens the item for the user to edit and send; Missing.Value
						// fills its optional argument.
						myMessage.Display(System.Reflection.Missing.Value);
					}
					break;
				case 10:
					{
						// Same flow as the mail case, but creates an Outlook task whose subject
						// and body come from the note.
						Microsoft.Office.Interop.Outlook.ApplicationClass myObj = new Microsoft.Office.Interop.Outlook.ApplicationClass();
						Microsoft.Office.Interop.Outlook.TaskItem myMessage = (Microsoft.Office.Interop.Outlook.TaskItem)myObj.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olTaskItem);
						myMessage.Subject = this.InkEdit1.Lines.Length > 0 ? this.InkEdit1.Lines[0] : "";
						myMessage.Body = this.InkEdit1.Text;
						myMessage.Display(System.Reflection.Missing.Value);
						break;
					}
			}
			// Runs after every click, including the clipboard and Outlook actions, so the colour
			// toggles are always re-synced with ForeColor.
			this.SetButtons();
		}
	}
}
