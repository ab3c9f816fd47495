/*
 * Holds one series' name, pattern, border line, fill, effects and marker as settable properties.
 * The name starts empty, the pattern starts at ScaleKind.None, and the others start null.
 */
using System;
using DataDynamics.SharpGraph.Graphics;
using Charting2;
namespace Charting2
{
	internal class SeriesAppearance
		: ICloneable
	{
		private string					m_name		= string.Empty;
		public  string					Name		{	get {return this.m_name ;}	set{ this.m_name =value;}}

		private ScaleKind				m_groupType = ScaleKind.None;
		public  ScaleKind				Pattern		{get{return this.m_groupType;}	set{this.m_groupType = value;}}


		private Line					m_line		= null;
		public  Line					Border		{get{ return this.m_line;}set{this.m_line=value;}}

		private CoreBackdrop			m_pt_style	= null;
		public  CoreBackdrop			Fill		{get{ return this.m_pt_style;}set{this.m_pt_style=value;}}

		private BorderElement			m_bar_style	= null;
		public  BorderElement			Effects		{get{ return this.m_bar_style;}set{this.m_bar_style = value;}}

		private Marker2					m_mstyle	= null;
		public  Marker2					Marker		{get{return m_mstyle;}set{m_mstyle=value;}}



		/// <summary>
		/// Constructor
		/// </summary>
		public SeriesAppearance(){}

		/// <summary>
		/// MemberwiseClone is shallow: the clone shares the same Line, CoreBackdrop, BorderElement
		/// and Marker2 objects, so changing one of them through the clone also changes the
		/// original.
		/// </summary>
		public object Clone(){
			return this.MemberwiseClone();
		}
	}
}
