namespace DataDynamics.SharpGraph.Windows
{
	public sealed partial class Series
	{
		/// <summary>
		/// Checks the value members against the data source of the chart the series belongs to;
		/// a detached series is not checked.
		/// </summary>
		private void ValidateProperties()
		{
			IGraphItem[] parents = Parents;
			SharpGraphPropertyHolder holder = parents.Length == 0 ? null : parents[parents.Length - 1] as SharpGraphPropertyHolder;
			if (holder != null && holder.chart != null)
				ValidateValueMembers(holder.chart, 0);
		}

		/// <summary>
		/// The chart's data source changed: the members are checked against it and the data is
		/// read again.
		/// </summary>
		internal void ResetDataBinding()
		{
			ValidateProperties();
			MarkForRefresh(true);
		}

		/// <summary>
		/// The layer that draws the series labels its highlighted point with the tooltip.
		/// </summary>
		internal void InstallMeOnContainer(Charting2.ChartLayer layer)
		{
			if (Tooltip != null)
				layer.Labeler = Tooltip.CreatePointLabel(0);
		}
	}
}
