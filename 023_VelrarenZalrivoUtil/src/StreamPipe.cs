/*
 * Copies an input stream into an output stream in chunks of BufferSize bytes and raises Progressed
 * with whole-number percentages. The input length is read once in the constructor. Inputs that
 * cannot report a length only produce the 0 and 100 reports. A failed read is rethrown as a
 * StreamPipeException tagged SOURCE and a failed write as one tagged TARGET. OnProgress suppresses
 * any percentage not above the last one reported.
 */
using System;
using System.IO;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Provides pipe functionality between streams.
    /// </summary>
    public class StreamPipe
    {
        private const int DEFAULT_BUFFER_SIZE = 4096; //4KB
        private readonly Stream _input;
        private readonly Stream _output;
        private readonly long? _inputLength;
        private long _processed;
        /// <summary>
        /// _progressThreshold is the gate a new percentage must exceed by ProgressStep.
        /// _lastReportedProgress starts at -1 so the opening 0 report is raised.
        /// </summary>
        private int _progressThreshold, _lastReportedProgress;

        private int _progressStep;

        /// <summary>
        /// Gets or sets the size of the buffer.
        /// </summary>
        /// <value>The size of the buffer.</value>
        public int BufferSize {get; set;}

        /// <summary>
        /// Progress step (in percent).
        /// </summary>
        public Int32 ProgressStep
        {
            get { return _progressStep; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new ArgumentException("Invalid progress step");
                }

                _progressStep = value;
            }
        }

        /// <summary>
        /// Initializes new instance of the <see cref="StreamPipe"/> class.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public StreamPipe(Stream input, Stream output)
        {
            CheckStreams(input, output);

            _input = input;
            _output = output;
            _processed = 0;
            _progressThreshold = 0;
            _lastReportedProgress = -1;

            BufferSize = DEFAULT_BUFFER_SIZE;
            ProgressStep = 20;

            // Streams that cannot seek throw NotSupportedException from Length; a null length
            // turns off the percentage calculation in Send.
            try
            {
                _inputLength = input.Length;
            }
            catch (NotSupportedException)
            {
                _inputLength = null;
            }
        }

        public event EventHandler<ProgressEventArgs> Progressed;

        /// <summary>
        /// Sends all bytes from input to ouput stream.
        /// </summary>
        public void Send()
        {
            OnProgress(0);

            // BufferSize is read here, so setting it after construction still takes effect.
            var buffer = new byte[BufferSize];
            int bytesRead = 0;

            // Because of the do-while, the read that returns 0 is still followed by one Write of
            // zero bytes before the loop ends.
            do
            {
                try
                {
                    bytesRead = _input.Read(buffer, 0, buffer.Length);
                    _processed += bytesRead;

                    // calculate progress
                    if (_inputLength != null)
                    {
                        // Example: for a 10000-byte input with a 4096-byte buffer and step 20, the
                        // reads yield 40, 81, 100 and 100 percent.
                        int progress = (int)(((double)_processed/_inputLength)*100);

                        // Continuing the example, 40, 81 and 100 are reported as the threshold
                        // rises 20, 40, 60. The last 100 and the closing 100 are dropped by
                        // OnProgress. The threshold rises by only one step per read.
                        if (progress - _progressThreshold >= _progressStep)
                        {
                            OnProgress(progress);
                            _progressThreshold += ProgressStep;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Because progress is raised inside the read try block, an exception from a
                    // Progressed handler is also reported as a SOURCE failure.
                    throw new StreamPipeException("Error occured during read operation!",
                        StreamPipeExceptionThrower.SOURCE,
                        e);
                }

                try
                {
                    _output.Write(buffer, 0, bytesRead);
                }
                catch (Exception e)
                {
                    throw new StreamPipeException("Error occured during write operation!", 
                        StreamPipeExceptionThrower.TARGET,
                        e);
                }
            } while (bytesRead > 0);

            OnProgress(100); // done
        }

        private void OnProgress(int progress)
        {
            // Keeps reports strictly increasing; the value is recorded even when no handler is
            // attached.
            if (progress <= _lastReportedProgress)
                    return;

            var handler = Progressed;

            if (handler != null)
            {
                handler(this, new ProgressEventArgs(progress));
            }

            _lastReportedProgress = progress;
        }

        private static void CheckStreams(Stream input, Stream output)
        {
            if (!input.CanRead)
            {
                throw new ArgumentException("Invalid input stream!", "input");
            }

            if (!output.CanWrite)
            {
                throw new ArgumentException("Invalid output stream!", "output");
            }
        }
    }
}
