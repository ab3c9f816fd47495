/*
 * Shows a dialog that previews one report from a family of related Crystal Reports in an embedded
 * viewer. The caller sets the public input fields (report type, filter, sort, grouping, project,
 * archive flag) before showing the form. On load the form localizes its controls, fills the report
 * combo with the family the requested type belongs to, preselects that type and renders it at
 * once. Rendering fetches rows through the data-layer classes and narrows them first with the
 * caller's filter and sort. For some reports it then narrows them again with a user list or date
 * range chosen in a modal dialog, and binds the result to a new report object. The Generate button
 * renders again from the current combo selection and title text.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Telrino.WinControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Dialog form whose public fields must be set before it is shown, because the Load handler
	/// reads them to choose the report family and the first report.
	/// </summary>
	public class ReportsForm : Form
	{
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ComboBox reportNameComboBox;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Shows whichever report object GenerateReportPreview assigns last; it keeps the previous
		/// report when a new render yields none.
		/// </summary>
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.TextBox reportTitleTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button generateButton;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Resource lookup used both to translate the "res_"-prefixed control texts and to supply
		/// the report names and default titles in the combo.
		/// </summary>
		private ResourceManager _rm;

		// input fields
		public AvailableReports ReportType;
		/// <summary>
		/// Row filter applied to every fetched table before any dialog-chosen condition; an empty
		/// string, the constructor default, is passed through unchanged.
		/// </summary>
		public string FilterString;
		/// <summary>
		/// Sort order applied together with FilterString in that first copy; the second-stage
		/// copies pass an empty sort.
		/// </summary>
		public string SortString;
		/// <summary>
		/// Passed only to the defect and feature list reports as their "GroupBy" parameter; it is
		/// null unless the caller sets it.
		/// </summary>
		public string GroupBy;			
		/// <summary>
		/// Passed as the "Project" parameter to the by-user, by-status, by-week, workload and
		/// readiness reports.
		/// </summary>
		public string SelectedProject;
		/// <summary>
		/// Forwarded to the defect and feature fetches; the project summary fetch does not take it.
		/// </summary>
		public bool IncludeArchived;
		public User CurrentUser;

		/// <summary>
		/// Sets defaults so a form shown without setup opens on the defect family with no filter or
		/// sort.
		/// </summary>
		public ReportsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Default type; it decides which family the combo lists on load.
			this.ReportType = AvailableReports.DefectDetails;
			this.FilterString = "";
			this.SortString = "";

			// Loads strings from the named resource set in this assembly; the same manager feeds
			// Localize and the ReportInfo names and titles.
			_rm = new ResourceManager("Telrino.OnTime.UserInterface.OnTimeWin", System.Reflection.Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released on an explicit dispose; the finalizer path goes
			// straight to the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportsForm));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.reportNameComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.closeButton = new System.Windows.Forms.Button();
			this.reportTitleTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.generateButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(660, 42);
			this.toolBar1.TabIndex = 0;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// crystalReportViewer
			// 
			this.crystalReportViewer.ActiveViewIndex = -1;
			this.crystalReportViewer.DisplayGroupTree = false;
			this.crystalReportViewer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.crystalReportViewer.Location = new System.Drawing.Point(0, 42);
			this.crystalReportViewer.Name = "crystalReportViewer";
			this.crystalReportViewer.ReportSource = null;
			this.crystalReportViewer.ShowGroupTreeButton = false;
			this.crystalReportViewer.Size = new System.Drawing.Size(660, 404);
			this.crystalReportViewer.TabIndex = 1;
			// 
			// reportNameComboBox
			// 
			this.reportNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.reportNameComboBox.Location = new System.Drawing.Point(52, 8);
			this.reportNameComboBox.Name = "reportNameComboBox";
			this.reportNameComboBox.Size = new System.Drawing.Size(152, 21);
			this.reportNameComboBox.TabIndex = 2;
			this.reportNameComboBox.SelectedIndexChanged += new System.EventHandler(this.reportNameComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "res_reportForm_ReportLabel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.closeButton.Location = new System.Drawing.Point(580, 6);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 4;
			this.closeButton.Text = "res_reportForm_CloseButton";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// reportTitleTextBox
			// 
			this.reportTitleTextBox.Location = new System.Drawing.Point(280, 8);
			this.reportTitleTextBox.Name = "reportTitleTextBox";
			this.reportTitleTextBox.Size = new System.Drawing.Size(160, 20);
			this.reportTitleTextBox.TabIndex = 5;
			this.reportTitleTextBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(212, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "res_reportForm_ReportTitleLabel";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// generateButton
			// 
			this.generateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.generateButton.Location = new System.Drawing.Point(448, 6);
			this.generateButton.Name = "generateButton";
			this.generateButton.TabIndex = 6;
			this.generateButton.Text = "res_reportForm_GenerateButton";
			this.generateButton.Click += new System.EventHandler(this.generateButton_Click);
			// 
			// ReportsForm
			// 
			this.AcceptButton = this.generateButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(660, 446);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.generateButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.reportTitleTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.reportNameComboBox);
			this.Controls.Add(this.crystalReportViewer);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ReportsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_reportForm_Title";
			this.Load += new System.EventHandler(this.ReportsForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the combo list for the family of ReportType, binds it, preselects ReportType and
		/// then renders. Localize runs first so the labels and buttons are translated before the
		/// form is shown.
		/// </summary>
		private void ReportsForm_Load(object sender, System.EventArgs e)
		{
			// Holds ReportInfo items made from the type, display name, default title and paper
			// orientation; the combo binds to this list.
			ArrayList avRpts = new ArrayList();

			//fill report name combo box
			Localize();
			// Any member of a family lists the whole family. For example, ReportType
			// DefectsFoundByWeek still lists all eight defect reports, and the SelectedValue
			// assignment below then picks DefectsFoundByWeek among them.
			switch (ReportType)
			{
				// Defect family: the eight defect reports, with detail, by-user, by-status and
				// estimated-vs-actual reports in portrait and the others in landscape.
				case AvailableReports.DefectDetails:
				case AvailableReports.DefectList:
				case AvailableReports.DefectsByUser:
				case AvailableReports.DefectsByUserChart:
				case AvailableReports.DefectsFoundByWeek:
				case AvailableReports.DefectsFixedByWeek:
				case AvailableReports.DefectsByStatusChart:
				case AvailableReports.DefectsEstimatedVsActual:
					avRpts.Add(new ReportInfo(AvailableReports.DefectDetails, _rm.GetString("reportForm_ReportName_DefectDetails"), _rm.GetString("reportForm_ReportTitle_DefectDetails"), PaperOrientation.Portrait));
					avRpts.Add(new ReportInfo(AvailableReports.DefectList, _rm.GetString("reportForm_ReportName_DefectList"), _rm.GetString("reportForm_ReportTitle_DefectList"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.DefectsByUser, _rm.GetString("reportForm_ReportName_DefectsByUser"), _rm.GetString("reportForm_ReportTitle_DefectsByUser"), PaperOrientation.Portrait));
					avRpts.Add(new ReportInfo(AvailableReports.DefectsByUserChart, _rm.GetString("reportForm_ReportName_DefectsByUserChart"), _rm.GetString("reportForm_ReportTitle_DefectsByUserChart"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.DefectsFoundByWeek, _rm.GetString("reportForm_ReportName_DefectsFoundByWeek"), _rm.GetString("reportForm_ReportTitle_DefectsFoundByWeek"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.DefectsFixedByWeek, _rm.GetString("reportForm_ReportName_DefectsFixedByWeek"), _rm.GetString("reportForm_ReportTitle_DefectsFixedByWeek"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.DefectsByStatusChart, _rm.GetString("reportForm_ReportName_DefectsByStatus"), _rm.GetString("reportForm_ReportTitle_DefectsByStatus"), PaperOrientation.Portrait));
					avRpts.Add(new ReportInfo(AvailableReports.DefectsEstimatedVsActual, _rm.GetString("reportForm_ReportName_DefectsEstimatedVsActual"), _rm.GetString("reportForm_ReportTitle_DefectsEstimatedVsActual"), PaperOrientation.Portrait));
					break;
				// Feature family mirrors the defect family, using the feature resource keys and
				// the same orientation pattern.
				case AvailableReports.FeatureDetails:
				case AvailableReports.FeatureList:
				case AvailableReports.FeaturesByUser:
				case AvailableReports.FeaturesByUserChart:
				case AvailableReports.FeaturesRequestedByWeek:
				case AvailableReports.FeaturesCompletedByWeek:
				case AvailableReports.FeaturesByStatusChart:
				case AvailableReports.FeaturesEstimatedVsActual:
					avRpts.Add(new ReportInfo(AvailableReports.FeatureDetails, _rm.GetString("reportForm_ReportName_FeatureDetails"), _rm.GetString("reportForm_ReportTitle_FeatureDetails"), PaperOrientation.Portrait));
					avRpts.Add(new ReportInfo(AvailableReports.FeatureList, _rm.GetString("reportForm_ReportName_FeatureList"), _rm.GetString("reportForm_ReportTitle_FeatureList"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.FeaturesByUser, _rm.GetString("reportForm_ReportName_FeatureByUser"), _rm.GetString("reportForm_ReportTitle_FeatureByUser"), PaperOrientation.Portrait));
					avRpts.Add(new ReportInfo(AvailableReports.FeaturesByUserChart, _rm.GetString("reportForm_ReportName_FeatureByUserChart"), _rm.GetString("reportForm_ReportTitle_FeatureByUserChart"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.FeaturesRequestedByWeek, _rm.GetString("reportForm_ReportName_FeatureRequestedByWeek"), _rm.GetString("reportForm_ReportTitle_FeatureRequestedByWeek"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.FeaturesCompletedByWeek, _rm.GetString("reportForm_ReportName_FeatureCompletedByWeek"), _rm.GetString("reportForm_ReportTitle_FeatureCompletedByWeek"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.FeaturesByStatusChart, _rm.GetString("reportForm_ReportName_FeatureByStatusChart"), _rm.GetString("reportForm_ReportTitle_FeatureByStatusChart"), PaperOrientation.Portrait));
					avRpts.Add(new ReportInfo(AvailableReports.FeaturesEstimatedVsActual, _rm.GetString("reportForm_ReportName_FeatureEstimatedVsActual"), _rm.GetString("reportForm_ReportTitle_FeatureEstimatedVsActual"), PaperOrientation.Portrait));
					break;
				// Project family: three reports, all landscape.
				case AvailableReports.ProjectSummary:
        case AvailableReports.ProjectWorkload:
        case AvailableReports.ProjectReadiness:
					avRpts.Add(new ReportInfo(AvailableReports.ProjectSummary, _rm.GetString("reportForm_ReportName_ProjectSummary"), _rm.GetString("reportForm_ReportTitle_ProjectSummary"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.ProjectWorkload, _rm.GetString("reportForm_ReportName_ProjectWorkload"), _rm.GetString("reportForm_ReportTitle_ProjectWorkload"), PaperOrientation.Landscape));
					avRpts.Add(new ReportInfo(AvailableReports.ProjectReadiness, _rm.GetString("reportForm_ReportName_ProjectReadiness"), _rm.GetString("reportForm_ReportTitle_ProjectReadiness"), PaperOrientation.Landscape));
					break;
			}

			// Binding the list and setting SelectedValue can raise SelectedIndexChanged, which
			// copies the chosen report's default title into the title box before the first render
			// reads it.
			this.reportNameComboBox.DataSource = avRpts;
			this.reportNameComboBox.DisplayMember = "ReportName";
			this.reportNameComboBox.ValueMember = "ReportType";
			// Matches on the ReportType value of each ReportInfo, so the preselected entry is the
			// requested report rather than the first in the family.
			this.reportNameComboBox.SelectedValue = ReportType;

			// draw the report
			GenerateReportPreview();
		}

		/// <summary>
		/// Passes the form, the resource manager and the "res_" prefix that the designer put on the
		/// label, button and title texts.
		/// </summary>
		private void Localize()
		{
			Telrino.Common.Utilities.Utils.LocalizeControls(this, _rm, "res_");
		}

		/// <summary>
		/// The button also serves as the form's CancelButton, so Escape closes the dialog as well.
		/// </summary>
		private void closeButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Replaces any edited title with the default title of the newly chosen report, so a custom
		/// title must be typed after choosing the report.
		/// </summary>
		private void reportNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.reportTitleTextBox.Text = ((ReportInfo)this.reportNameComboBox.SelectedItem).ReportTitle;
		}

		/// <summary>
		/// Builds one report object for the combo's selected ReportInfo, fills it and hands it to
		/// the viewer. It requires a selected item. Each case fetches the full table, then copies
		/// it through DataTools.CopySubTable with FilterString and SortString. Cases that open a
		/// dialog copy it a second time with the dialog's condition. If a dialog is cancelled,
		/// report stays null and the viewer keeps what it showed before.
		/// </summary>
		private void GenerateReportPreview() 
		{
			System.Data.DataSet	rds = new DataSet();
			System.Data.DataSet fieldrds = new DataSet();
			System.Data.DataTable	rdt;
			string filter = "";

			ReportClass report = null;
			Defects defects = new Defects();
			Features features = new Features();
			Projects projects = new Projects();
			SecurityRoleSelectionForm roleForm;
			DateRangeForm dateForm;

			// The combo selection, not the ReportType field, decides what is drawn, so Generate
			// follows the user's choice.
			ReportInfo ri = (ReportInfo)this.reportNameComboBox.SelectedItem;
			switch (ri.ReportType)
			{
				// Detail reports bind two tables: table 0 gets the custom field values and table 1
				// gets the filtered and sorted defect rows.
				case AvailableReports.DefectDetails:
					report = new Telrino.OnTimeReports.DefectDetailsReport();
					rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
					fieldrds = defects.GetAllDefectCustomFieldValues();
					// The rich-text columns are turned into plain text in place before copying, so
					// the copy given to the report carries the converted text.
					foreach(DataRow r in rds.Tables[0].Rows)
					{
						r["Notes"] = TextHelper.ConvertHtmlToText(r["Notes"].ToString());
						r["Description"] = TextHelper.ConvertHtmlToText(r["Description"].ToString());
						r["Resolution"] = TextHelper.ConvertHtmlToText(r["Resolution"].ToString());
						r["ReplicationProcedures"] = TextHelper.ConvertHtmlToText(r["ReplicationProcedures"].ToString());
					}
					// Formats the custom values using the "Format" and "CustomValue" column names
					// before they are bound.
					Utils.FormatFieldValues(fieldrds, "Format", "CustomValue");
					// Custom field values are copied with an empty filter and sort, so they are
					// not narrowed by the caller's filter.
					report.Database.Tables[0].SetDataSource(DataTools.CopySubTable(fieldrds.Tables[0], "", ""));
					report.Database.Tables[1].SetDataSource(DataTools.CopySubTable(rds.Tables[0], FilterString, SortString));
					break;
				case AvailableReports.DefectList:
					report = new Telrino.OnTimeReports.DefectListReport();
					rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
					report.SetDataSource(DataTools.CopySubTable(rds.Tables[0], FilterString, SortString));
					// The list report must define a "GroupBy" parameter for this call to succeed.
					report.SetParameterValue("GroupBy", GroupBy);
					break;
				case AvailableReports.DefectsByUser:
					// Asks which users to include; only an OK result produces a report.
					roleForm = new SecurityRoleSelectionForm();
					if (roleForm.ShowDialog() == DialogResult.OK)
					{
						filter = roleForm.SelectedUsers();
						// An empty selection leaves the filter empty, so the second copy keeps
						// every row. For selected users the result is inserted as-is into an IN
						// list, giving "AssignedToId in (...)".
						if (filter != "")
						{
							filter = "AssignedToId in (" + filter + ")";
						}
						report = new Telrino.OnTimeReports.DefectsByUserReport();
						rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
						// Two-stage narrowing: the caller's filter and sort first, then the user
						// condition with no sort, so the caller's order is what the second copy
						// receives.
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, filter, ""));
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				// Same user-selection flow as DefectsByUser, bound to the chart report.
				case AvailableReports.DefectsByUserChart:
					roleForm = new SecurityRoleSelectionForm();
					if (roleForm.ShowDialog() == DialogResult.OK)
					{
						filter = roleForm.SelectedUsers();
						if (filter != "")
						{
							filter = "AssignedToId in (" + filter + ")";
						}
						report = new Telrino.OnTimeReports.DefectsByUserChartReport();
						rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, filter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				case AvailableReports.DefectsFoundByWeek:
					// The date dialog opens on a range from three months ago to now, with both
					// ends enabled.
					dateForm = new DateRangeForm();
					dateForm.FromDate = DateTime.Now.AddMonths(-3);
					dateForm.ToDate = DateTime.Now;
					dateForm.UseFromDate = true;
					dateForm.UseToDate = true;
					if (dateForm.ShowDialog() == DialogResult.OK)
					{
						//build filter string
						string fromDateFilter = "";
						string toDateFilter = "";
						string dateFilter = "";
						string connectorFilter = "";
						if (dateForm.UseFromDate)
						{
							// Moves the start back to that week's Sunday, since Sunday is
							// DayOfWeek 0. For example, a Wednesday (3) start goes back 3 days, so
							// the first week is counted whole.
							fromDateFilter = "DateFound >= '" + dateForm.FromDate.AddDays(-(int)dateForm.FromDate.DayOfWeek).ToShortDateString() + "'";
							connectorFilter = " AND ";
						}
						else
						{
							// With no start date a fixed early lower bound is used instead, so the
							// connector is still needed for the end condition.
							fromDateFilter = "DateFound > '1/1/1901'";
							connectorFilter = " AND ";
						}
						if (dateForm.UseToDate)
						{
							// The end is moved back to its Sunday and then 7 days forward, an
							// exclusive bound that takes in the whole week holding ToDate. For
							// example, a Wednesday end becomes the following Sunday, and a Sunday
							// end becomes the next Sunday. ToShortDateString drops the time of day
							// in both bounds.
							toDateFilter = connectorFilter + "DateFound < '" + dateForm.ToDate.AddDays(-(int)dateForm.ToDate.DayOfWeek).AddDays(7).ToShortDateString() + "'";
						}

						// With no end date the filter is only the lower bound.
						dateFilter = fromDateFilter + toDateFilter;

						report = new Telrino.OnTimeReports.DefectsFoundByWeekReport();
						rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, dateFilter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				// Same week-aligned range logic as DefectsFoundByWeek, applied to DateFixed.
				case  AvailableReports.DefectsFixedByWeek:
					dateForm = new DateRangeForm();
					dateForm.FromDate = DateTime.Now.AddMonths(-3);
					dateForm.ToDate = DateTime.Now;
					dateForm.UseFromDate = true;
					dateForm.UseToDate = true;
					if (dateForm.ShowDialog() == DialogResult.OK)
					{
						//build filter string
						string fromDateFilter = "";
						string toDateFilter = "";
						string dateFilter = "";
						string connectorFilter = "";
						if (dateForm.UseFromDate)
						{
							fromDateFilter = "DateFixed >= '" + dateForm.FromDate.AddDays(-(int)dateForm.FromDate.DayOfWeek).ToShortDateString() + "'";
							connectorFilter = " AND ";
						}
						else
						{
							fromDateFilter = "DateFixed > '1/1/1901'";
							connectorFilter = " AND ";
						}
						if (dateForm.UseToDate)
						{
							toDateFilter = connectorFilter + "DateFixed < '" + dateForm.ToDate.AddDays(-(int)dateForm.ToDate.DayOfWeek).AddDays(7).ToShortDateString() + "'";
						}

						dateFilter = fromDateFilter + toDateFilter;

						report = new Telrino.OnTimeReports.DefectsFixedByWeekReport();
						rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, dateFilter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				// Same user-selection flow as the other by-user reports, bound to the status
				// chart.
				case AvailableReports.DefectsByStatusChart:
					roleForm = new SecurityRoleSelectionForm();
					if (roleForm.ShowDialog() == DialogResult.OK)
					{
						filter = roleForm.SelectedUsers();
						if (filter != "")
						{
							filter = "AssignedToId in (" + filter + ")";
						}
						report = new Telrino.OnTimeReports.DefectsByStatusChartReport();
						rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, filter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				// Binds the caller-filtered table directly; no dialog or report parameter is
				// involved.
				case AvailableReports.DefectsEstimatedVsActual:
					report = new Telrino.OnTimeReports.DefectsEstimatedVsActualReport();
					rds = defects.GetAllDefectsWithNames(this.IncludeArchived);
					rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
					report.SetDataSource(rdt);
					break;
				// Same two-table binding as DefectDetails, converting only the Notes and
				// Description columns from rich text.
				case AvailableReports.FeatureDetails:
					report = new Telrino.OnTimeReports.FeatureDetailsReport();
					rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
					fieldrds = features.GetAllFeatureCustomFieldValues();
					foreach(DataRow r in rds.Tables[0].Rows)
					{
						r["Notes"] = TextHelper.ConvertHtmlToText(r["Notes"].ToString());
						r["Description"] = TextHelper.ConvertHtmlToText(r["Description"].ToString());
					}
					Utils.FormatFieldValues(fieldrds, "Format", "CustomValue");
					report.Database.Tables[0].SetDataSource(DataTools.CopySubTable(fieldrds.Tables[0], "", ""));
					report.Database.Tables[1].SetDataSource(DataTools.CopySubTable(rds.Tables[0], FilterString, SortString));
					break;
				case AvailableReports.FeatureList:
					report = new Telrino.OnTimeReports.FeatureListReport();
					rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
					report.SetDataSource(DataTools.CopySubTable(rds.Tables[0], FilterString, SortString));	
					report.SetParameterValue("GroupBy", GroupBy);
					break;
				// Feature counterparts of the defect user-selection reports follow the same
				// two-stage filter.
				case AvailableReports.FeaturesByStatusChart:
					roleForm = new SecurityRoleSelectionForm();
					if (roleForm.ShowDialog() == DialogResult.OK)
					{
						filter = roleForm.SelectedUsers();
						if (filter != "")
						{
							filter = "AssignedToId in (" + filter + ")";
						}
						report = new Telrino.OnTimeReports.FeaturesByStatusChartReport();
						rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, filter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				case AvailableReports.FeaturesByUser:
					roleForm = new SecurityRoleSelectionForm();
					if (roleForm.ShowDialog() == DialogResult.OK)
					{
						filter = roleForm.SelectedUsers();
						if (filter != "")
						{
							filter = "AssignedToId in (" + filter + ")";
						}
						report = new Telrino.OnTimeReports.FeaturesByUserReport();
						rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, filter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				case AvailableReports.FeaturesByUserChart:
					roleForm = new SecurityRoleSelectionForm();
					if (roleForm.ShowDialog() == DialogResult.OK)
					{
						filter = roleForm.SelectedUsers();
						if (filter != "")
						{
							filter = "AssignedToId in (" + filter + ")";
						}
						report = new Telrino.OnTimeReports.FeaturesByUserChartReport();
						rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, filter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				case AvailableReports.FeaturesEstimatedVsActual:
					report = new Telrino.OnTimeReports.FeaturesEstimatedVsActualReport();
					rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
					rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
					report.SetDataSource(rdt);
					break;
				// Week-aligned range on CreatedDateTime. Without a start date the connector stays
				// empty, so the filter is only the upper bound; with both ends disabled the filter
				// is empty and every row passes.
				case AvailableReports.FeaturesRequestedByWeek:
					dateForm = new DateRangeForm();
					dateForm.FromDate = DateTime.Now.AddMonths(-3);
					dateForm.ToDate = DateTime.Now;
					dateForm.UseFromDate = true;
					dateForm.UseToDate = true;
					if (dateForm.ShowDialog() == DialogResult.OK)
					{
						//build filter string
						string fromDateFilter = "";
						string toDateFilter = "";
						string dateFilter = "";
						string connectorFilter = "";
						if (dateForm.UseFromDate)
						{
							fromDateFilter = "CreatedDateTime >= '" + dateForm.FromDate.AddDays(-(int)dateForm.FromDate.DayOfWeek).ToShortDateString() + "'";
							connectorFilter = " AND ";
						}
						if (dateForm.UseToDate)
						{
							toDateFilter = connectorFilter + "CreatedDateTime < '" + dateForm.ToDate.AddDays(-(int)dateForm.ToDate.DayOfWeek).AddDays(7).ToShortDateString() + "'";
						}

						dateFilter = fromDateFilter + toDateFilter;

						report = new Telrino.OnTimeReports.FeaturesRequestedByWeekReport();
						rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, dateFilter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				// Week-aligned range on CompletionDate; like the defect variants, a disabled start
				// falls back to a fixed early lower bound.
				case AvailableReports.FeaturesCompletedByWeek:
					dateForm = new DateRangeForm();
					dateForm.FromDate = DateTime.Now.AddMonths(-3);
					dateForm.ToDate = DateTime.Now;
					dateForm.UseFromDate = true;
					dateForm.UseToDate = true;
					if (dateForm.ShowDialog() == DialogResult.OK)
					{
						//build filter string
						string fromDateFilter = "";
						string toDateFilter = "";
						string dateFilter = "";
						string connectorFilter = "";	
						if (dateForm.UseFromDate)
						{
							fromDateFilter = "CompletionDate >= '" + dateForm.FromDate.AddDays(-(int)dateForm.FromDate.DayOfWeek).ToShortDateString() + "'";
							connectorFilter = " AND ";
						}
						else
						{
							fromDateFilter = "CompletionDate > '1/1/1901'";
							connectorFilter = " AND ";							
						}
						if (dateForm.UseToDate)
						{
							toDateFilter = connectorFilter + "CompletionDate < '" + dateForm.ToDate.AddDays(-(int)dateForm.ToDate.DayOfWeek).AddDays(7).ToShortDateString() + "'";
						}

						dateFilter = fromDateFilter + toDateFilter;

						report = new Telrino.OnTimeReports.FeaturesCompletedByWeekReport();
						rds = features.GetAllFeaturesWithNames(this.IncludeArchived);
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, dateFilter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				// Project summary uses only the caller's filter and sort, with no dialog.
				case AvailableReports.ProjectSummary:
					report = new Telrino.OnTimeReports.ProjectSummaryReport();
					rds = projects.GetProjectSummary();
					report.SetDataSource(DataTools.CopySubTable(rds.Tables[0], FilterString, SortString));
					break;
				// Workload keeps only rows with a positive duration that are under 100 percent
				// complete, optionally limited to the chosen users.
				case AvailableReports.ProjectWorkload:
					roleForm = new SecurityRoleSelectionForm();
					if (roleForm.ShowDialog() == DialogResult.OK)
					{
						filter = roleForm.SelectedUsers();
						if (filter != "")
						{
							// The trailing AND is added only when users were chosen. For example,
							// users "3,7" give "AssignedToId in (3,7) AND DurationMinutes > 0 AND
							// PercentComplete < 100", while no users give only the duration and
							// completion test.
							filter = "AssignedToId in (" + filter + ") AND ";
						}
						filter = filter + "DurationMinutes > 0 AND PercentComplete < 100";
						report = new Telrino.OnTimeReports.WorkloadChartReport();
						rds = projects.GetProjectSummary();
						rdt = DataTools.CopySubTable(rds.Tables[0], FilterString, SortString);
						report.SetDataSource(DataTools.CopySubTable(rdt, filter, ""));	
						report.SetParameterValue("Project", SelectedProject);
					}
					break;
				// Readiness binds the caller-filtered project summary and passes the project
				// parameter.
				case AvailableReports.ProjectReadiness:
					report = new Telrino.OnTimeReports.ProjectReadinessReport();
					rds = projects.GetProjectSummary();
					report.SetDataSource(DataTools.CopySubTable(rds.Tables[0], FilterString, SortString));
					report.SetParameterValue("Project", SelectedProject);
					break;
				// Reached only for a report type without its own case above; it binds features to
				// the detail report through a single SetDataSource call.
				default:
					report = new Telrino.OnTimeReports.FeatureDetailsReport();
					rds = features.GetAllFeaturesWithNames();
					report.SetDataSource(DataTools.CopySubTable(rds.Tables[0], FilterString, SortString));
					break;
			}

			// Null here means a selection dialog was cancelled, so nothing is replaced on screen.
			if (report != null)
			{
				// Orientation comes from the ReportInfo entry, and the title from the text box, so
				// user edits to the title appear in the rendered report.
				report.PrintOptions.PaperOrientation = ri.ReportOrientation;
				report.SummaryInfo.ReportTitle = this.reportTitleTextBox.Text;
				crystalReportViewer.ReportSource = report;
			}
		}

		/// <summary>
		/// Also the form's AcceptButton, so Enter renders the current selection again; the
		/// selection dialogs open again on every render.
		/// </summary>
		private void generateButton_Click(object sender, System.EventArgs e)
		{
			GenerateReportPreview();
		}
	}
}
