using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Telrino.Common.Utilities
{
	/// <summary>
	/// Converts message bodies between plain text and HTML.
	/// </summary>
	public static class TextHelper
	{
		/// <summary>
		/// The text encoded as HTML, its line breaks as &lt;br&gt;.
		/// </summary>
		public static string ConvertTextToHtml( string text )
		{
			return WebUtility.HtmlEncode( text ?? string.Empty ).Replace( "\r\n", "\n" ).Replace( "\n", "<br>" );
		}

		/// <summary>
		/// The text of HTML: line breaks for br, and for the end of paragraphs, divisions, rows
		/// and list items, the tags dropped and the entities decoded.
		/// </summary>
		public static string ConvertHtmlToText( string html )
		{
			string text = Regex.Replace( html ?? string.Empty, @"\r?\n", " " );
			text = Regex.Replace( text, @"<br\s*/?>|</(p|div|tr|li|h\d)\s*>", Environment.NewLine, RegexOptions.IgnoreCase );
			text = Regex.Replace( text, @"<[^>]*>", string.Empty );
			return WebUtility.HtmlDecode( text ).Trim();
		}
	}
}
