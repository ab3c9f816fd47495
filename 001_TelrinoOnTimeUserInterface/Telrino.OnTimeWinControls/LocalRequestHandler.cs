using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// A web server on the loopback address that gives the HTML views of the client the bytes of
	/// attachments: http://127.0.0.1:Port/attachments/id. Init starts it on a free port, End
	/// stops it.
	/// </summary>
	public static class LocalRequestHandler
	{
		private static HttpListener _listener;

		public static int Port { get; private set; }

		public static void Init()
		{
			TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
			probe.Start();
			Port = ( ( IPEndPoint )probe.LocalEndpoint ).Port;
			probe.Stop();
			_listener = new HttpListener();
			_listener.Prefixes.Add( "http://127.0.0.1:" + Port + "/" );
			_listener.Start();
			new Thread( Serve ) { IsBackground = true, Name = "LocalRequestHandler" }.Start( _listener );
		}

		public static void End()
		{
			if( _listener != null )
			{
				_listener.Close();
				_listener = null;
			}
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
				catch( Exception ex ) when( ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException )
				{
					return;
				}
				using( HttpListenerResponse response = context.Response )
				{
					string[] segments = context.Request.Url.AbsolutePath.Trim( '/' ).Split( '/' );
					int attachmentId;
					DataRow row = segments.Length == 2 && segments[0] == "attachments" && int.TryParse( segments[1], out attachmentId ) ? new Attachments().GetAttachment( attachmentId ) : null;
					if( row == null )
					{
						response.StatusCode = 404;
						continue;
					}
					byte[] data = ( byte[] )row["FileData"];
					response.ContentType = "application/octet-stream";
					response.AddHeader( "Content-Disposition", "inline; filename=\"" + ( ( string )row["FileName"] ).Replace( "\"", "" ) + "\"" );
					response.ContentLength64 = data.Length;
					response.OutputStream.Write( data, 0, data.Length );
				}
			}
		}
	}
}
