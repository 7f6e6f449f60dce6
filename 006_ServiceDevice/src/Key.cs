/*
 * Sends a key command carrying one caller value and reassembles the reply, which may arrive across
 * several SetResponse calls. Each chunk goes through responseComplete, which grows the buffer
 * field until a whole frame is seen. Only then does SetResponse strip the frame's first 9 and last
 * 2 bytes into result and call Complete. A chunk that opens a new frame partway through is split:
 * the tail is kept in temp and becomes buffer at the next call.
 */
using NLog;
using Service.Configuration;
using Service.Device.Helpers;
using System;
using System.Linq;
using System.Text;

namespace Service.Device
{
    public class Key : SerialCommand, iSerialCommand
    {
        public const byte STX = 0x02;
        public const byte ETX = 0x03;
        public const byte CR = 0x0D;
        public const byte LF = 0x0A;

        /// <summary>
        /// Local storage of logger
        /// </summary>
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public UcbResponse result { get; set; }

        /// <summary>
        /// objParams must hold at least one element; the frame is the fixed header, objParams[0] as
        /// ASCII text, then CR LF.
        /// </summary>
        public Key(object[] objParams)
        {
            this.objParams = objParams;
            timeout = 3000;

            byte[] header;
            header = new byte[] { 0x02, 0x6B, 0x65,0x79, 0x3B };

            byte[] messageContent;
            messageContent = System.Text.Encoding.ASCII.GetBytes(objParams[0].ToString());
            byte[] trailer;
            trailer = new byte[] { 0x0D, 0x0A };

            byte[] messageBytes;
            messageBytes = header.Concat(messageContent).Concat(trailer).ToArray();

            command = messageBytes;
        }

        public override void Initialize()
        {
            base.Initialize();
            this.result = new UcbResponse();
        }
        /// <summary>
        /// Bytes of the frame being assembled across calls; null means no frame is in progress.
        /// Reset to null after each completed or failed frame.
        /// </summary>
        byte[] buffer;
        public override void SetResponse(byte[] response)
        {
            if (response == null)
            {
                this.response = response;
                logger.Error("Revision Command Timed Out - return null");
            }
            else
            {
                try 
                {
                    // Until responseComplete reports a whole frame, the chunk is only buffered and
                    // Complete is not called.
                    if (responseComplete(response))
                    {
                        response = buffer;
                        logger.Info(string.Format("Key {0}", response));
                        // Strips 9 leading and 2 trailing bytes, so a 14-byte frame gives the 3
                        // bytes at index 9 to 11. Frames under 11 bytes throw and complete with
                        // false.
                        var responseData = new byte[response.Length - 11];

                        Buffer.BlockCopy(response, 9, responseData, 0, response.Length - 11);

                        string responseDataStr = Encoding.ASCII.GetString(responseData);
                        this.result = new UcbResponse() { Response = responseDataStr };
                        this.Complete(true);
                        buffer = null;
                    }

                } catch (Exception e)
                {
                    logger.Error(e, "An unhandled exception has occurred while running UCB Key Command");
                    buffer = null;
                    this.Complete(false);
                }
            }
        }

        /// <summary>
        /// Bytes from a chunk that started a new STX after the current frame ended. They become the
        /// start of buffer on the next call.
        /// </summary>
        byte[] temp = null;
        private bool responseComplete(byte[] message)
        {
            bool complete = false;
            try
            {
                // A leftover tail from the previous call replaces buffer before this chunk is
                // examined.
                if (temp != null)
                {
                    buffer = temp;
                    temp = null;
                }

                // A chunk that starts with STX and already ends with ETX or CR LF is a whole frame
                // on its own, and it replaces anything buffered.
                if (message[0] == STX && message.Length > 2 && (message[message.Length - 1] == ETX || (message[message.Length - 2] == CR && message[message.Length - 1] == LF)))
                {
                    buffer = message;
                    complete = true;
                }
                else if (message[0] == STX && buffer == null)
                {
                    // A chunk that only opens a frame starts a new buffer and waits for more.
                    buffer = message;
                }
                else if (message.Contains(STX) && buffer != null)
                {
                    // With a frame in progress, bytes before the next STX finish it and the rest
                    // goes to temp. Example: a 6-byte buffer and the chunk [x, y, STX, z] make an
                    // 8-byte buffer and a temp of [STX, z].
                    int stx_index = Array.IndexOf(message, STX);
                    if (stx_index > 0)
                    {
                        byte[] illegal = new byte[buffer.Length + stx_index];
                        Buffer.BlockCopy(buffer, 0, illegal, 0, buffer.Length);
                        Buffer.BlockCopy(message, 0, illegal, buffer.Length, stx_index);
                        buffer = illegal;
                        temp = new byte[message.Length - stx_index];
                        Buffer.BlockCopy(message, stx_index, temp, 0, message.Length - stx_index);
                        complete = true;
                    }
                }
                else if (message[message.Length - 1] == ETX || (message.Length > 1 && message[message.Length - 2] == CR && message[message.Length - 1] == LF || (message.Length == 1 && message[message.Length - 1] == LF)))
                {
                    // A chunk ending in ETX, in CR LF, or a lone LF closes the frame. If nothing
                    // was buffered, buffer.Length throws, the error is logged below, and the call
                    // returns false.
                    byte[] concatenatedBuffers = new byte[buffer.Length + message.Length];
                    Buffer.BlockCopy(buffer, 0, concatenatedBuffers, 0, buffer.Length);
                    Buffer.BlockCopy(message, 0, concatenatedBuffers, buffer.Length, message.Length);
                    buffer = concatenatedBuffers;
                    complete = true;
                }
                else
                {

                    // Any other chunk is a middle piece and is appended without completing.
                    byte[] concatenatedBuffers = new byte[buffer.Length + message.Length];
                    Buffer.BlockCopy(buffer, 0, concatenatedBuffers, 0, buffer.Length);
                    Buffer.BlockCopy(message, 0, concatenatedBuffers, buffer.Length, message.Length);
                    buffer = concatenatedBuffers;
                    
                }
            }
            catch (Exception e)
            {
                // Errors such as an empty chunk, where message[0] is out of range, are logged and
                // reported as not complete.
                logger.Error(e, "An unhandled exception has occurred while attempting to determine whether the UCB response was complete");
            }
            return complete;
        }
    }
}
