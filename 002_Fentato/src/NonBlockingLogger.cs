using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Fentato
{
    /// <summary>
    /// Queues lines and writes them in order on its own thread, so logging never waits on output.
    /// Lines still queued when the process exits are written first.
    /// </summary>
    public class NonBlockingLogger : Logging
    {
        private readonly Queue<string> lines = new Queue<string>();
        private readonly object gate = new object();
        private readonly TextWriter output;
        private bool isWriting;

        /// <summary>
        /// To standard output, or else to the debugger's output.
        /// </summary>
        public NonBlockingLogger(bool toStandardOutput)
            : this(toStandardOutput ? Console.Out : null)
        {
        }

        /// <summary>
        /// A null output writes to the debugger's output.
        /// </summary>
        protected NonBlockingLogger(TextWriter output)
        {
            this.output = output;
            var writer = new Thread(this.WriteLines) { IsBackground = true, Name = "Log writer" };
            writer.Start();
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => this.Flush();
        }

        public void WriteLine(string line)
        {
            lock (this.gate)
            {
                this.lines.Enqueue(line);
                Monitor.PulseAll(this.gate);
            }
        }

        public void Flush()
        {
            lock (this.gate)
            {
                while (this.lines.Count > 0 || this.isWriting)
                {
                    Monitor.Wait(this.gate);
                }
            }
        }

        private void WriteLines()
        {
            while (true)
            {
                string line;
                lock (this.gate)
                {
                    while (this.lines.Count == 0)
                    {
                        this.isWriting = false;
                        Monitor.PulseAll(this.gate);
                        Monitor.Wait(this.gate);
                    }

                    line = this.lines.Dequeue();
                    this.isWriting = true;
                }

                this.Write(line);
            }
        }

        private void Write(string line)
        {
            if (this.output == null)
            {
                System.Diagnostics.Trace.WriteLine(line);
                return;
            }

            this.output.WriteLine(line);
            // Flushed once the queue is empty, not after every line.
            lock (this.gate)
            {
                if (this.lines.Count > 0)
                {
                    return;
                }
            }

            this.output.Flush();
        }
    }
}
