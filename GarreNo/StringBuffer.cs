using System.Text;

namespace GarreNo
{
    /// <summary>
    /// Simple string buffer using a queue backend.
    /// </summary>
    class StringBuffer
    {       
        /// <summary>
        /// Ring of fixed capacity; once full, each new string overwrites the oldest one.
        /// </summary>
        string [] buffer = null;

        /// <summary>
        /// startIdx is -1 while the buffer is empty; endIdx is the next slot to write.
        /// </summary>
        int startIdx = -1, endIdx = 0;
        
        /// <summary>
        /// Creates a new instance of <see cref="StringBuffer"/>.
        /// </summary>
        /// <param name="size">The initial size for buffer.</param>
        public StringBuffer(int size)
        {
            this.BufferSize = size;
            this.startIdx = -1;
            this.endIdx = 0;
        }
        
        /// <summary>
        /// Gets or sets the size of the buffer. Warning: This will clear the current contents of the buffer.
        /// </summary>
        public int BufferSize
        {
            get { return this.buffer.Length; }
            set
            {
                // Replacing the array drops every buffered string, so resizing always empties the
                // buffer.
                this.buffer = new string[value];                
                this.Initialize();
            }
        }

        /// <summary>
        /// Initializes the internal state.
        /// </summary>
        private void Initialize()
        {
            this.startIdx = -1;
            this.endIdx = 0;
        }

        /// <summary>
        /// Adds the string <paramref name="s"/> to the buffer.
        /// </summary>
        /// <param name="s">The string to be added.</param>
        public void AddString(string s)
        {            
            // A full ring has its start caught up by the end; writing there drops the oldest entry.
            bool full = this.endIdx == this.startIdx;
            this.buffer[this.endIdx++] = s;

            if (this.endIdx == this.buffer.Length)
            {
                this.endIdx = 0;
            }

            // The start moves with the end, so it stays on the oldest entry.
            if (full)
            {
                this.startIdx = this.endIdx;
            }

            // The first string added moves startIdx off the empty marker -1 to slot 0.
            if (this.startIdx == -1)
            {
                this.startIdx = 0;
            }
        }

        /// <summary>
        /// Gets all data accumulated in the buffer and clears.
        /// </summary>
        /// <returns>The contents of the buffer.</returns>
        public string GetBuffer()
        {
            // An empty buffer returns an empty string, which callers test to skip writing.
            if (this.startIdx == -1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            // Here the data wraps round the end of the array (or fills it), so it is read from the
            // start slot to the end, then from slot 0 to endIdx.
            if (this.startIdx >= this.endIdx)
            {
                for (int i = this.startIdx; i < this.buffer.Length; i++)
                {
                    sb.Append(this.buffer[i] + "\n");
                }

                for (int i = 0; i < this.endIdx; i++)
                {
                    sb.Append(this.buffer[i] + "\n");
                }                
            }
            else
            {
                for (int i = this.startIdx; i < this.endIdx; i++)
                {
                    sb.Append(this.buffer[i] + "\n");
                }                
            }

            // Reading empties the buffer, so each buffered line is returned once only.
            this.Initialize();

            return sb.ToString();
        }
    }
}
