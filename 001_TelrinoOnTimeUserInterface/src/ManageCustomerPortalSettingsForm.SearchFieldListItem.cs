/*
 * Pairs a numeric field id with its display label in a small value type whose ToString returns the
 * label, so controls that render items through ToString show the label text.
 */
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.Common.Utilities;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface {
    public sealed partial class ManageCustomerPortalSettingsForm : Form {
        private struct SearchFieldListItem {
            public int FieldId;
            public string FieldLabel;

            public SearchFieldListItem(int fieldId, string fieldLabel) {
                this.FieldId = fieldId;
                this.FieldLabel = fieldLabel;
            }

            /// <summary>
            /// A default-constructed item has a null FieldLabel, so this returns null.
            /// </summary>
            public override string ToString() {
                return FieldLabel;
            }
        }
    }
}
