/*
 * Two-member enumeration where User is 0 and Car is 1, so default(TypeUrl) is User.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Windows.Forms;

namespace Win.MDIClient.Controls
{
	public enum TypeUrl
	{
		User,
		Car
	}
}
