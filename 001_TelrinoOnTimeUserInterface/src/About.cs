/*
 * Dialog showing the product name, the assembly version and the licence type read from the stored
 * activation key. InitializeComponent lays out fixed positions, and OnLoad fills the labels from
 * resource format strings through _rm after the base load. The single button is both Accept and
 * Cancel, so Enter and Escape both close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The program's name, version and licence.
	/// </summary>
	public sealed class About : BaseForm
	{
		private Label productLabel;
		private Label versionLabel;
		private Label licenseLabel;
		private Button okButton;

		public About()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			productLabel.Text = Application.ProductName;
			versionLabel.Text = string.Format(_rm.GetString("about_Version"), Utils.GetAssemblyVersion(typeof(About).Assembly));
			licenseLabel.Text = string.Format(_rm.GetString("about_License"), ActivationKey.Deserialize().ActivationKeyLicenseType);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			productLabel = new Label { Name = "productLabel", Location = new Point(12, 12), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
			versionLabel = new Label { Name = "versionLabel", Location = new Point(12, 40), AutoSize = true };
			licenseLabel = new Label { Name = "licenseLabel", Location = new Point(12, 62), AutoSize = true };
			okButton = new Button { Name = "okButton", Text = "res_ok_Button", DialogResult = DialogResult.OK, Location = new Point(217, 92), Size = new Size(75, 23) };
			AcceptButton = CancelButton = okButton;
			ClientSize = new Size(304, 127);
			Controls.AddRange(new Control[] { productLabel, versionLabel, licenseLabel, okButton });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_about_Title";
			ResumeLayout(false);
		}
	}
}
