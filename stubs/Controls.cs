// Replacement for the maker's control library (LimitedL10N and OneVoice controls): plain
// subclasses of the WinForms controls, with the few extra members the tray uses.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXVEVO.CUE.Windows.Controls.LimitedL10N
{
	/// <summary>
	/// Gives the LimitedL10N names plain WinForms subclasses with nothing added, and the OneVoice
	/// names thin WinForms-based controls: a flat toolbar button with its image before its text, a
	/// label that opens its ContextMenu below itself when clicked, a menu whose owner-draw hook
	/// turns owner drawing off, a message dialog that passes straight to MessageBox.Show, a
	/// progress bar whose Current setter clamps to its range, and a fixed-size progress dialog that
	/// exposes the visibility of its parts.
	/// </summary>
	public class Form : System.Windows.Forms.Form { }
	public class Label : System.Windows.Forms.Label { }
	public class Button : System.Windows.Forms.Button { }
	public class CheckBox : System.Windows.Forms.CheckBox { }
	public class TextBox : System.Windows.Forms.TextBox { }
	public class ListBox : System.Windows.Forms.ListBox { }
	public class GroupBox : System.Windows.Forms.GroupBox { }
	public class Panel : System.Windows.Forms.Panel { }
	public class DateTimePicker : System.Windows.Forms.DateTimePicker { }
	public class RadioButton : System.Windows.Forms.RadioButton { }
	public class NumericUpDown : System.Windows.Forms.NumericUpDown { }

	public class MenuItem : System.Windows.Forms.MenuItem { }
}

namespace IXVEVO.CUE.Windows.Controls.OneVoice
{
	public enum CommandButtonStyleEnum { Normal, Default, Apply, Cancel, Standard, SmallStyleLeftShiftPlusConstraint }

	public class CommandButton : System.Windows.Forms.Button
	{
		public CommandButtonStyleEnum CommandButtonStyle { get; set; }
	}

	/// <summary>A flat button that shows its Image beside its text.</summary>
	public class ToolbarButton : System.Windows.Forms.Button
	{
		public ToolbarButton()
		{
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			ImageAlign = ContentAlignment.MiddleLeft;
			TextImageRelation = TextImageRelation.ImageBeforeText;
		}
	}

	public class DarkGrayToolbarButton : ToolbarButton { }

	/// <summary>A label that drops its ContextMenu down below itself when clicked.</summary>
	public class DarkGrayMenuLabel : System.Windows.Forms.Label
	{
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (ContextMenu != null)
			{
				ContextMenu.Show(this, new Point(0, Height));
			}
		}
	}

	public class OVContextMenu : ContextMenu
	{
		/// <summary>The real menu draws its items in the skin's colours; plain items are drawn by the system here.</summary>
		public void SetOwnerDrawHooks(System.Windows.Forms.MenuItem item)
		{
			item.OwnerDraw = false;
		}
	}

	public class MessageDialog
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, caption, buttons, icon);
		}
	}

	public class ProgressDialogBar : System.Windows.Forms.ProgressBar
	{
		public int Current
		{
			get { return Value; }
			set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
		}
	}

	public class ProgressDialog : System.Windows.Forms.Form
	{
		private readonly ProgressDialogBar _ProgressBar = new ProgressDialogBar();
		private readonly System.Windows.Forms.Button _Button1 = new System.Windows.Forms.Button();
		private readonly System.Windows.Forms.Button _Button2 = new System.Windows.Forms.Button();
		private readonly System.Windows.Forms.Label _ProgressLabel = new System.Windows.Forms.Label();
		private readonly System.Windows.Forms.Label _DescriptiveText = new System.Windows.Forms.Label();

		public ProgressDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ShowInTaskbar = false;
			ClientSize = new Size(320, 110);
			_ProgressBar.SetBounds(12, 40, 296, 20);
			_ProgressLabel.SetBounds(12, 8, 296, 14);
			_DescriptiveText.SetBounds(12, 22, 296, 14);
			_Button1.SetBounds(152, 75, 75, 23);
			_Button2.SetBounds(233, 75, 75, 23);
			Controls.AddRange(new Control[] { _ProgressBar, _ProgressLabel, _DescriptiveText, _Button1, _Button2 });
		}

		public ProgressDialogBar ProgressBar { get { return _ProgressBar; } }
		public bool Button1Visible { get { return _Button1.Visible; } set { _Button1.Visible = value; } }
		public bool Button2Visible { get { return _Button2.Visible; } set { _Button2.Visible = value; } }
		public bool ProgressLabelVisible { get { return _ProgressLabel.Visible; } set { _ProgressLabel.Visible = value; } }
		public bool ProgressDescriptiveTextVisible { get { return _DescriptiveText.Visible; } set { _DescriptiveText.Visible = value; } }
		public string ProgressDialogTitle { get { return Text; } set { Text = value; } }
	}
}
