/*
 * Chooses the style for each data point. An optional provider supplies per-point entries, and the
 * indexer falls back to a shared default entry whenever the provider is absent or returns null or
 * an empty entry. Marker and SeriesStyle read and write that default entry.
 */
using System.Runtime.CompilerServices;
using DataDynamics.SharpGraph.Graphics;
using Charting2;
namespace Charting2
{
	internal class	PointStyleManager
	{
		private	LegendEntry		m_defStyle		=	null;
		private	IPointStyleProvider		m_seriesStyle	=	null;
		public	PointStyleManager()	{m_defStyle	=	new LegendEntry();}
		public	LegendEntry	 DefaultStyle	{
			get	{
				return	m_defStyle;
			}
			set	{
				// Assigning null installs a new empty entry instead, so Marker and SeriesStyle
				// always have an entry to work on.
				m_defStyle	=	value	==	null	?	new	LegendEntry()	:	value;	}
        }
        
		public	Marker2	Marker	{
			get	{
				return	m_defStyle.Marker;}
			set	{m_defStyle.Marker	=	value;}
		}
		public	StyleBase	SeriesStyle	{
			get	{
				return	m_defStyle.SeriesStyle;}
			set	{m_defStyle.SeriesStyle	=	value;}
		}
		/// <summary>
		/// Publishes the indexer under the name PointStyle for languages that call indexers by
		/// name.
		/// </summary>
		[IndexerName("PointStyle")]
		public	LegendEntry	this[int i]{
			get	{
				LegendEntry defStyle		=	getPointStyle(i);
				if(defStyle != null && !defStyle.IsEmpty)
					return	defStyle;
				return	m_defStyle;
			}
        }
		
        /// <summary>
        /// Looks only at the provider's entry, not the default, and requires a series style; a
        /// marker alone does not count.
        /// </summary>
        public	bool	HasPointSeriesStyle(int i)	{
			LegendEntry defStyle		=	getPointStyle(i);
			return (defStyle!=null && defStyle.SeriesStyle!= null);
		}
		public	IPointStyleProvider	PointStyles	{
			get	{
				return	m_seriesStyle;}
			set	{
				m_seriesStyle	=	value;
            }
        }
        
		private	LegendEntry	getPointStyle(int i){
			return (m_seriesStyle!=null?m_seriesStyle.GetPointStyle(i):null );
		}

		/// <summary>
		/// Get a value indicating whether point styles have been set
		/// </summary>
		public bool HasPointStyles{
			get{
				return PointStyles!=null;}}

    }
 }
