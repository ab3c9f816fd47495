using Layout;

namespace DataDynamics.SharpGraph.Windows.Annotations
{
	/// <summary>
	/// The annotations of a series.
	/// </summary>
	public class AnnotationsCollection : GraphItemCollection
	{
		public Annotation this[int index]
		{
			get { return (Annotation)List[index]; }
		}

		public int Add(Annotation annotation)
		{
			return AddItem(annotation);
		}

		/// <summary>
		/// The annotations to draw with the series, or null when there are none.
		/// </summary>
		internal AnnotationHolder GetCoreAnnotations(int generation)
		{
			if (Count == 0)
				return null;
			AnnotationHolder holder = new AnnotationHolder();
			holder.Items.AddRange(InnerList);
			return holder;
		}
	}
}
