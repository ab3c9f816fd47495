/*
 * Plain text settings with defaults of angle 0, an 8-point generic sans-serif font, black text and
 * an empty back color. ToTextStyle copies angle, font and text color into a new TextStyle and
 * leaves BackColor out.
 */
using System.Drawing;
using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	internal class TextStyleData
	{
        private float m_textAngle = 0f; 
        public float Angle{get{return this.m_textAngle;}set{this.m_textAngle=value;}}
        
		public   Font  TextFont = null;
		private Color   m_idxFontColor = Color.Black;
		public Color TextColor{get{return this.m_idxFontColor;}set{this.m_idxFontColor=value;}}
		public Color BackColor = Color.Empty;

		public TextStyleData()
		{
			this.TextFont	= new Font(FontFamily.GenericSansSerif,8);
		}
		public TextStyle ToTextStyle(){
			TextStyle ts		= new TextStyle();
			ts.Angle			= this.Angle;
			ts.Font				= this.TextFont;
			ts.Color			= this.m_idxFontColor;
			return ts;
		}

    }
}
