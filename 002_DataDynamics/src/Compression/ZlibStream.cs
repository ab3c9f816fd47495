/*
 * Runs stream compression and decompression through shared buffer fields. CompressStream and
 * DecompressStream read a chunk into InputBuffer and set AvailableIn and NextInIndex. They then
 * call the deflate or inflate state, which takes input and fills OutputBuffer, and write out
 * whatever AvailableOut shows was produced. ReadInput and FlushPendingOutput move bytes between
 * these windows and the deflate state. Each run must create its state before its loop and end it
 * afterwards; ending sets the state to null, so wrapper calls made later return StreamError.
 */
using System;
using System.IO;
namespace Compression
{
	internal class ZlibStream
	{
		/// <summary>
		/// Optional; when set, it is called with a percent after each pass of a main loop and once
		/// at the end of each run, and its int result is not read.
		/// </summary>
		public ProgressHandler ProgressCallback = null;
		/// <summary>
		/// ReadInput folds each chunk it hands out into ChecksumValue through this, but only while
		/// deflateState.dew is zero.
		/// </summary>
		internal ChecksumCalculator Checksum = new ChecksumCalculator();
		private const int MaxWindowBits = 15;
		private const int DefaultWindowBits = 15;
		private const int MaxMemoryLevel = 9;
		/// <summary>
		/// Input window: InputBuffer holds a chunk read from the source stream, NextInIndex marks
		/// the next unread byte, AvailableIn counts the bytes left, and TotalBytesIn counts every
		/// byte consumed, which drives the progress percent.
		/// </summary>
		internal byte[] InputBuffer;
		internal int NextInIndex;
		internal int AvailableIn;
		internal long TotalBytesIn;
		/// <summary>
		/// Output window: output goes in at NextOutIndex while AvailableOut shrinks, so bufferSize
		/// minus AvailableOut is the number of bytes ready for the destination stream.
		/// </summary>
		internal byte[] OutputBuffer;
		internal int NextOutIndex;
		internal int AvailableOut;
		internal long TotalBytesOut;
		private string errorMessage;
		private string errorFile;
		private int errorLine;
		internal DeflateState deflateState;
		internal InflateState inflateState;
		internal DeflateState.CompressionConfig currentConfig;
		/// <summary>
		/// Running checksum; each ReadInput call passes the previous value to ddn and stores what
		/// it returns.
		/// </summary>
		internal long ChecksumValue;
		/// <summary>
		/// Set at the end of each run from the Environment.TickCount difference in milliseconds,
		/// divided by 1000.
		/// </summary>
		private float elapsedSeconds;
		public float ElapsedSeconds
		{
			get
			{
				return this.elapsedSeconds;
			}
		}
		public string ErrorMessage
		{
			get
			{
				return this.errorMessage;
			}
		}
		public void SetError(string strErrorMsg, string strFile, int lineNumber)
		{
			this.errorMessage = strErrorMsg;
			this.errorFile = strFile;
			this.errorLine = lineNumber;
		}
		/// <summary>
		/// The message table is indexed at 2 minus the code, so only codes from -7 to 2 stay inside
		/// it.
		/// </summary>
		public void SetErrorCode(ZlibResultCode error, string strFile, int lineNumber)
		{
			this.errorMessage = ZlibMessages.GetErrorMessage(error);
			this.errorFile = strFile;
			this.errorLine = lineNumber;
		}
		public void ClearError()
		{
			this.errorMessage = null;
			this.errorFile = null;
			this.errorLine = -1;
		}
		/// <summary>
		/// Percent of the total input consumed so far; a zero total reports 100. Example: 5,000 of
		/// 20,000 bytes gives 500,000 / 20,000 = 25. Above ten million bytes, the total is divided
		/// by 100 first instead of multiplying TotalBytesIn by 100. Example: 30,000,000 of
		/// 40,000,000 gives 30,000,000 / 400,000 = 75.
		/// </summary>
		private long CalculatePercent(long totalBytes)
		{
			if (totalBytes == 0L)
			{
				return 100L;
			}
			if (totalBytes > 10000000L)
			{
				return this.TotalBytesIn / (totalBytes / 100L);
			}
			return this.TotalBytesIn * 100L / totalBytes;
		}
		/// <summary>
		/// Each run gets a new inflate state, initialized with 15, the same value as
		/// DefaultWindowBits.
		/// </summary>
		private ZlibResultCode InitInflate()
		{
			this.inflateState = new InflateState();
			return this.inflateState.dmi(this, 15);
		}
		/// <summary>
		/// This wrapper and the other inflate wrappers return StreamError when there is no state,
		/// that is, before InitInflate or after EndInflate.
		/// </summary>
		private ZlibResultCode Inflate(FlushMode flush)
		{
			if (this.inflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			return this.inflateState.dmj(this, flush);
		}
		/// <summary>
		/// Drops the state after ending it, so a second call returns StreamError instead of ending
		/// the same state again.
		/// </summary>
		private ZlibResultCode EndInflate()
		{
			if (this.inflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			ZlibResultCode result = this.inflateState.dmh(this);
			this.inflateState = null;
			return result;
		}
		private ZlibResultCode InflateSync()
		{
			if (this.inflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			return this.inflateState.dml(this);
		}
		private ZlibResultCode SetInflateDictionary(byte[] dictionary, int dictLength)
		{
			if (this.inflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			return this.inflateState.dmk(this, dictionary, dictLength);
		}
		/// <summary>
		/// Passes 15 as the bit count; InitDeflateWithBits takes that value from the caller
		/// instead.
		/// </summary>
		private ZlibResultCode InitDeflate(int level)
		{
			this.deflateState = new DeflateState();
			return this.deflateState.dhz(this, level, 15);
		}
		internal ZlibResultCode InitDeflateWithBits(int level, int bits)
		{
			this.deflateState = new DeflateState();
			return this.deflateState.dhz(this, level, bits);
		}
		/// <summary>
		/// Returns StreamError when no deflate state exists, like the other wrappers.
		/// </summary>
		internal ZlibResultCode Deflate(FlushMode flush)
		{
			if (this.deflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			return this.deflateState.dih(this, flush);
		}
		/// <summary>
		/// Drops the state after ending it, as EndInflate does.
		/// </summary>
		private ZlibResultCode EndDeflate()
		{
			if (this.deflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			ZlibResultCode result = this.deflateState.did();
			this.deflateState = null;
			return result;
		}
		private ZlibResultCode SetDeflateParams(int level, int strategy)
		{
			if (this.deflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			return this.deflateState.dif(this, level, strategy);
		}
		private ZlibResultCode SetDeflateDictionary(byte[] dictionary, int dictLength)
		{
			if (this.deflateState == null)
			{
				return ZlibResultCode.StreamError;
			}
			return this.deflateState.dig(this, dictionary, dictLength);
		}
		/// <summary>
		/// Copies as much pending deflate output as fits, taking the smaller of dev and
		/// AvailableOut from des starting at deu. Example: 300 pending bytes with 100 free copies
		/// 100 and leaves 200 pending, with deu moved on by 100. Once dev reaches zero, deu returns
		/// to 0. A deflate state must exist, since no null check is made here.
		/// </summary>
		internal void FlushPendingOutput()
		{
			int num = this.deflateState.dev;
			if (num > this.AvailableOut)
			{
				num = this.AvailableOut;
			}
			if (num == 0)
			{
				return;
			}
			System.Array.Copy(this.deflateState.des, this.deflateState.deu, this.OutputBuffer, this.NextOutIndex, num);
			this.NextOutIndex += num;
			this.deflateState.deu += num;
			this.TotalBytesOut += (long)num;
			this.AvailableOut -= num;
			this.deflateState.dev -= num;
			if (this.deflateState.dev == 0)
			{
				this.deflateState.deu = 0;
			}
		}
		/// <summary>
		/// Hands out up to size bytes from the input window, copying them into buffer at start. It
		/// lowers AvailableIn and advances NextInIndex and TotalBytesIn, and returns 0 when nothing
		/// is left. Example: AvailableIn 500 with size 200 copies 200 and leaves 300. The checksum
		/// covers the same bytes, taken from NextInIndex before it advances. A deflate state must
		/// exist.
		/// </summary>
		internal int ReadInput(byte[] buffer, int start, int size)
		{
			int num = this.AvailableIn;
			if (num > size)
			{
				num = size;
			}
			if (num == 0)
			{
				return 0;
			}
			this.AvailableIn -= num;
			if (this.deflateState.dew == 0)
			{
				this.ChecksumValue = this.Checksum.ddn(this.ChecksumValue, this.InputBuffer, this.NextInIndex, num);
			}
			System.Array.Copy(this.InputBuffer, this.NextInIndex, buffer, start, num);
			this.NextInIndex += num;
			this.TotalBytesIn += (long)num;
			return num;
		}
		private void FreeBuffers()
		{
			this.InputBuffer = null;
			this.OutputBuffer = null;
			this.errorMessage = null;
		}
		/// <summary>
		/// Compresses everything remaining in stmInput into stmOutput with buffers of bufferSize
		/// bytes and returns the last deflate result. stmInput.Length is read up front for
		/// progress, so the stream must support Length.
		/// </summary>
		public ZlibResultCode CompressStream(Stream stmInput, Stream stmOutput, int level, int bufferSize)
		{
			int tickCount = Environment.TickCount;
			this.AvailableOut = bufferSize;
			this.OutputBuffer = new byte[this.AvailableOut];
			this.AvailableIn = 0;
			this.InputBuffer = new byte[bufferSize];
			ZlibResultCode result = ZlibResultCode.Ok;
			long length = stmInput.Length;
			this.InitDeflate(level);
			int num;
			while (true)
			{
				// Refills only after the whole previous chunk has been consumed, and reading
				// restarts at index 0.
				if (this.AvailableIn == 0)
				{
					this.AvailableIn = stmInput.Read(this.InputBuffer, 0, bufferSize);
					this.NextInIndex = 0;
				}
				// A zero-byte read means the input is exhausted and leads to the finishing phase;
				// an empty input goes there at once with result still Ok.
				if (this.AvailableIn == 0)
				{
					break;
				}
				result = this.Deflate(FlushMode.NoFlush);
				// Writes whatever this pass produced and resets the output window to empty before
				// the next call.
				num = bufferSize - this.AvailableOut;
				if (num != 0)
				{
					stmOutput.Write(this.OutputBuffer, 0, num);
					this.AvailableOut = bufferSize;
					this.NextOutIndex = 0;
				}
				// Any result other than Ok ends the main loop and is kept for the check below.
				if (result != ZlibResultCode.Ok)
				{
					break;
				}
				if (this.ProgressCallback != null)
				{
					this.ProgressCallback(this, new ProgressEventArgs(this.CalculatePercent(length)));
				}
			}
			// Finishing runs only if the loop ended with Ok or StreamEnd. It calls Deflate with
			// Finish, draining output each time, until the result stops being Ok. If the loop
			// stopped on an error, that error is returned without finishing.
			if (result == ZlibResultCode.Ok || result == ZlibResultCode.StreamEnd)
			{
				do
				{
					result = this.Deflate(FlushMode.Finish);
					num = bufferSize - this.AvailableOut;
					if (num != 0)
					{
						stmOutput.Write(this.OutputBuffer, 0, num);
						this.AvailableOut = bufferSize;
						this.NextOutIndex = 0;
					}
				}
				while (result == ZlibResultCode.Ok);
			}
			if (this.ProgressCallback != null)
			{
				this.ProgressCallback(this, new ProgressEventArgs(this.CalculatePercent(length)));
			}
			// Ends the deflate state and drops both buffers, whatever the result.
			this.EndDeflate();
			this.OutputBuffer = null;
			this.InputBuffer = null;
			this.elapsedSeconds = (float)(Environment.TickCount - tickCount) / 1000f;
			return result;
		}
		/// <summary>
		/// Mirrors CompressStream with the inflate state; progress is again TotalBytesIn measured
		/// against stmInput.Length, the compressed length here.
		/// </summary>
		public ZlibResultCode DecompressStream(Stream stmInput, Stream stmOutput, int bufferSize)
		{
			int tickCount = Environment.TickCount;
			ZlibResultCode result = ZlibResultCode.Ok;
			this.AvailableIn = 0;
			this.InputBuffer = new byte[bufferSize];
			this.AvailableOut = bufferSize;
			this.OutputBuffer = new byte[this.AvailableOut];
			long length = stmInput.Length;
			this.InitInflate();
			int num;
			while (true)
			{
				if (this.AvailableIn == 0)
				{
					this.AvailableIn = stmInput.Read(this.InputBuffer, 0, bufferSize);
					this.NextInIndex = 0;
				}
				if (this.AvailableIn == 0)
				{
					break;
				}
				result = this.Inflate(FlushMode.NoFlush);
				num = bufferSize - this.AvailableOut;
				if (num != 0)
				{
					stmOutput.Write(this.OutputBuffer, 0, num);
					this.AvailableOut = bufferSize;
					this.NextOutIndex = 0;
				}
				if (result != ZlibResultCode.Ok)
				{
					break;
				}
				if (this.ProgressCallback != null)
				{
					this.ProgressCallback(this, new ProgressEventArgs(this.CalculatePercent(length)));
				}
			}
			// Finish is passed repeatedly until Inflate stops returning Ok, writing any output
			// produced on each pass.
			if (result == ZlibResultCode.Ok || result == ZlibResultCode.StreamEnd)
			{
				do
				{
					result = this.Inflate(FlushMode.Finish);
					num = bufferSize - this.AvailableOut;
					if (num != 0)
					{
						stmOutput.Write(this.OutputBuffer, 0, num);
						this.AvailableOut = bufferSize;
						this.NextOutIndex = 0;
					}
				}
				while (result == ZlibResultCode.Ok);
			}
			if (this.ProgressCallback != null)
			{
				this.ProgressCallback(this, new ProgressEventArgs(this.CalculatePercent(length)));
			}
			this.EndInflate();
			this.OutputBuffer = null;
			this.InputBuffer = null;
			this.elapsedSeconds = (float)(Environment.TickCount - tickCount) / 1000f;
			return result;
		}
	}
}
