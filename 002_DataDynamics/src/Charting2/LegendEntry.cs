/*
 * Pairs a series style with a marker for one legend or point entry. IsEmpty is true only when both
 * are null, which PointStyleManager uses to fall back to its default entry.
 */
using DataDynamics.SharpGraph.Graphics;
using Charting2;
namespace Charting2
{
	internal class	LegendEntry
	{
		private	Marker2	m_defMarker		=	null;
		private	StyleBase	m_defLine		=	null;
		public	LegendEntry(){}
		public	LegendEntry(StyleBase seriesStyle,Marker2 marker)	:	this()	{
			m_defLine	=	seriesStyle;
			m_defMarker	=	marker;
		}
		public	Marker2	Marker	{
			get	{
				return	m_defMarker;}
			set	{
				m_defMarker	=	value;
            }
        }
		public	StyleBase	SeriesStyle	{
			get	{
				return	m_defLine;}
			set	{
				m_defLine	=	value;
            }
        }
		/// <summary>
		/// Get a value indicate wether this is a emptyStyle,
		/// </summary>
		public bool IsEmpty{
			get{				
				return	m_defMarker==null && m_defLine	==	null;
			}
		}
    }
}
