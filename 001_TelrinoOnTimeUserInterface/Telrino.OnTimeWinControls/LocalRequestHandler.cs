using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// A web server on the loopback address that serves the bytes of attachments (table
	/// Attachments) by id, "http://localhost:port/id", so the HTML editors show images attached to
	/// items. Init starts it on a free port, End stops it.
	/// </summary>
	public static class LocalRequestHandler
	{
		private static HttpListener _listener;

		public static int Port { get; private set; }

		public static void Init()
		{
			if( _listener != null ) return;
			TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
			probe.Start();
			Port = ( ( IPEndPoint )probe.LocalEndpoint ).Port;
			probe.Stop();
			_listener = new HttpListener();
			_listener.Prefixes.Add( string.Format( "http://localhost:{0}/", Port ) );
			_listener.Start();
			new Thread( Serve ) { IsBackground = true, Name = "LocalRequestHandler" }.Start( _listener );
		}

		public static void End()
		{
			if( _listener == null ) return;
			_listener.Close();
			_listener = null;
		}

		private static void Serve( object state )
		{
			HttpListener listener = ( HttpListener )state;
			while( listener.IsListening )
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch( Exception )
				{
					return;
				}
				int attachmentId;
				Attachment attachment = int.TryParse( context.Request.Url.AbsolutePath.Trim( '/' ), out attachmentId ) ? new Attachments().GetByAttachmentId( attachmentId ) : null;
				if( attachment == null )
				{
					context.Response.StatusCode = 404;
				}
				else
				{
					context.Response.ContentType = MimeType( attachment.FileName );
					context.Response.ContentLength64 = attachment.FileData.Length;
					context.Response.OutputStream.Write( attachment.FileData, 0, attachment.FileData.Length );
				}
				context.Response.Close();
			}
		}

		private static string MimeType( string fileName )
		{
			switch( System.IO.Path.GetExtension( fileName ).ToLowerInvariant() )
			{
				case ".png": return "image/png";
				case ".gif": return "image/gif";
				case ".jpg": case ".jpeg": case ".jpe": return "image/jpeg";
				case ".bmp": return "image/bmp";
				default: return "application/octet-stream";
			}
		}
	}
}
