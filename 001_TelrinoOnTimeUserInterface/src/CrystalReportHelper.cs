/*
 * Holds the metadata for a selectable report: its kind from AvailableReports, a name, a display
 * title and a Crystal Reports paper orientation.
 */
namespace Telrino.OnTime.UserInterface {
	public class ReportInfo {
		AvailableReports reportType;
		string reportName;
		string reportTitle;
		CrystalDecisions.Shared.PaperOrientation reportOrientation;

		public AvailableReports ReportType {
			get {
				return this.reportType;
			}
		}

		public string ReportName {
			get {
				return this.reportName;
			}
		}

		/// <summary>
		/// Title is the only property with a setter; type, name and orientation stay as the
		/// constructor set them.
		/// </summary>
		public string ReportTitle {
			get {
				return this.reportTitle;
			}
			set {
				this.reportTitle = value;
			}
		}

		public CrystalDecisions.Shared.PaperOrientation ReportOrientation {
			get {
				return this.reportOrientation;
			}
		}

		public ReportInfo(AvailableReports type, string name, string title, CrystalDecisions.Shared.PaperOrientation orientation) {
			this.reportType = type;
			this.reportName = name;
			this.reportTitle = title;
			this.reportOrientation = orientation;
		}
	}

	/// <summary>
	/// Members take implicit values in declaration order from zero, so inserting one renumbers
	/// every member after it.
	/// </summary>
	public enum AvailableReports {
		DefectDetails,
		DefectList,
		DefectsByUser,
		DefectsByUserChart,
		DefectsFoundByWeek,
		DefectsFixedByWeek,
		DefectsByStatusChart,
		DefectsEstimatedVsActual,
	
		FeatureDetails,
		FeatureList,
		FeaturesByUser,
		FeaturesByUserChart,
		FeaturesRequestedByWeek,
		FeaturesCompletedByWeek,
		FeaturesByStatusChart,
		FeaturesEstimatedVsActual,
	
		ProjectSummary,
		ProjectWorkload,
		ProjectReadiness
	}
}
