/*
 * Turns a character stream into MIData frames with a state machine, and writes MIData back out as
 * bytes in the same layout. InitStateMachine must run first, because ProcessStream and
 * ResetStateMachine use the _data buffer it creates. After that, each incoming character goes
 * through ProcessStream, which matches the header, adds characters to the sequence number, packet
 * type and current field held in _data and _dataraw, and on ETX raises OnNewFrame with a copy. The
 * byte-returning CreateFrame writes the layout that ProcessStream reads, so its output parses back
 * to the same values.
 */
using System;
using System.Text;
using TALRANIA.ProtocolFraming.RemoteTrading;
using System.Collections.ObjectModel;
using System.IO;

namespace TALRANIA.ProtocolFraming.MIFrame
{
    /// <summary>
    /// Character-driven framer. The header is "S21" followed by STX, and then comes the
    /// sequence number, the packet type and the fields, each ending in STX; ETX closes the frame.
    /// </summary>
    public class MIFraming : MICommonFraming, IFraming
    {
        #region Private Member
        private const byte ConstStx = 0x02;
        private const byte ConstEtx = 0x03;

        /// <summary>
        /// One buffer is reused across frames: only InitStateMachine replaces it, and it is cleared
        /// each time a header completes.
        /// </summary>
        private MIData _data;
        /// <summary>
        /// Holds the characters of the field being read; it is set to empty on entering stData and
        /// after each STX.
        /// </summary>
        private String _dataraw;
        /// <summary>
        /// stS, st2 and st1 mean that "S", "S2" and "S21" of the header have been matched so far.
        /// </summary>
        private enum eMIFramingState
        {
            stIdle,
            stS,
            st2,
            st1,
            stSequenceNumber,
            stPacketType,
            stData,
        };

        /// <summary>
        /// Starts as stIdle, the enum's default value, so a new framer looks for a header without
        /// needing a reset.
        /// </summary>
        private eMIFramingState mi_state;
        #endregion //Private Member

        /// <summary>
        /// Raised once for each completed frame, from inside ProcessStream and on the thread that
        /// called it.
        /// </summary>
        public event EventHandler<NewFrameEventArgs> OnNewFrame;

        #region Constructor

        /// <summary>
        /// Returns the live buffer, not a copy; its contents change as characters arrive and are
        /// cleared at the next header.
        /// </summary>
        public IFramingData FramingData { get { return _data; } set { } }

        /// <summary>
        /// Call this before ProcessStream or ResetStateMachine, which both use _data; calling it
        /// again throws away a partly filled buffer.
        /// </summary>
        public void InitStateMachine()
        {
            _data = new MIData();
        }
        /// <summary>
        /// Drops any partly read frame and goes back to header search; _dataraw is not reset here
        /// but is set to empty when the next frame reaches stData.
        /// </summary>
        public void ResetStateMachine()
        {
            _data.Clear();
            mi_state = eMIFramingState.stIdle;
        }

        /// <summary>
        /// Takes one character per call, and the state carries over between calls, so a frame may
        /// arrive spread over any number of calls. The return value is always true.
        /// </summary>
        public bool ProcessStream(char dataByte)
        {
            switch (mi_state)
            {
                case eMIFramingState.stIdle:
                    {
                        if (dataByte == 'S')
                        {
                            mi_state = eMIFramingState.stS;
                        }
                    }
                    break;
                case eMIFramingState.stS:
                    {
                        // A repeated 'S' keeps one character matched, so "SS21" still syncs on the
                        // second 'S'.
                        if (dataByte == '2')
                        {
                            mi_state = eMIFramingState.st2;
                        }
                        else if (dataByte != 'S')
                        {
                            mi_state = eMIFramingState.stIdle;
                        }
                        //else start over
                    }
                    break;
                case eMIFramingState.st2:
                    {
                        if (dataByte == '1')
                        {
                            mi_state = eMIFramingState.st1;
                        }
                        else if (dataByte == 'S')
                        {
                            mi_state = eMIFramingState.stS;
                        }
                        else
                        {
                            mi_state = eMIFramingState.stIdle;
                        }
                    }
                    break;
                case eMIFramingState.st1:
                    {
                        if (dataByte == ConstStx)
                        {
                            // The previous frame's data is cleared only once the full header and
                            // STX are seen, so a false start leaves it in place; this also sets
                            // the sequence number and packet type to empty before characters are
                            // added.
                            _data.Clear();
                            mi_state = eMIFramingState.stSequenceNumber;
                        }
                        else if (dataByte == 'S')
                        {
                            mi_state = eMIFramingState.stS;
                        }
                        else
                        {
                            mi_state = eMIFramingState.stIdle;
                        }
                    }
                    break;
                case eMIFramingState.stSequenceNumber:
                    {
                        // Every other character, 'S' and ETX included, becomes part of the
                        // sequence number; only STX ends it.
                        if (dataByte == ConstStx)
                        {
                            mi_state = eMIFramingState.stPacketType;
                        }
                        else
                        {
                            // Adding a char to a string appends its text, so "1" followed by '2'
                            // gives "12".
                            _data.SequenceNumber += dataByte;
                        }
                    }
                    break;
                case eMIFramingState.stPacketType:
                    {
                        if (dataByte == ConstStx)
                        {
                            // The first field starts empty, so an ETX right after this STX gives a
                            // frame with no fields.
                            _dataraw = "";
                            mi_state = eMIFramingState.stData;
                        }
                        else
                        {
                            _data.PacketType += dataByte;
                        }
                    }
                    break;
                case eMIFramingState.stData:
                    {
                        // Each STX ends a field, so two STX characters in a row give an empty
                        // string field.
                        if (dataByte == ConstStx)
                        {
                            _data.AddField(_dataraw);
                            _dataraw = "";
                        }
                        else if (dataByte == ConstEtx)
                        {
                            // Only text ended by an STX becomes a field; characters between the
                            // last STX and the ETX stay in _dataraw and are not added.
                            if (OnNewFrame != null)
                            {
                                // Handlers get a copy, so clearing _data at the next header does
                                // not change a frame they keep.
                                OnNewFrame(this, new NewFrameEventArgs(new MIData(_data)));
                            }
                            // Goes back to header search; _data keeps this frame until the next
                            // header completes.
                            mi_state = eMIFramingState.stIdle;
                        }
                        else
                        {
                            _dataraw += dataByte;
                        }
                    }
                    break;
                // Any value outside the declared states sends the machine back to header search.
                default:
                    mi_state = eMIFramingState.stIdle;
                    break;
            }

            return true;
        }

        public string CreateFrame(IFramingData frameData)
        {
            MIData fd = (MIData)frameData;
            return "";
        }

        public Collection<IFraming> ChildFramings { get { return null; } }
        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Writes an MIData as bytes. frameData must be an MIData whose sequence number and packet
        /// type are not null, and the int argument is not used. Example: sequence "0", type "22"
        /// and fields "u1" and "t1" give 16 bytes: S21, STX, 0, STX, 22, STX, u1, STX, t1, STX,
        /// ETX.
        /// </summary>
        public byte[] CreateFrame(IFramingData frameData, int dummy)
        {
            MIData fd = frameData as MIData;
            var buffer = new MemoryStream();
            // The same 3-byte header that ProcessStream syncs on.
            buffer.Write(Encoding.UTF8.GetBytes("S21"), 0, 3);
            buffer.WriteByte(ConstStx);
            buffer.Write(Encoding.UTF8.GetBytes(fd.SequenceNumber), 0, fd.SequenceNumber.Length);
            buffer.WriteByte(ConstStx);
            buffer.Write(Encoding.UTF8.GetBytes(fd.PacketType), 0, fd.PacketType.Length);
            buffer.WriteByte(ConstStx);
            // Fields are written in index order, each followed by STX, so the stData state of
            // ProcessStream reads them back into the same indexes; field values must not contain
            // STX or ETX, which are written as they are and would split or end the frame when
            // parsed.
            for (int i = 0; i < fd.DataLength; i++)
            {
                byte[] field = Encoding.UTF8.GetBytes(fd.Fields[i]);
                buffer.Write(field, 0, field.Length);
                buffer.WriteByte(ConstStx);
            }

            // ETX comes after the last field's STX, so nothing is left between them for the parser
            // to drop.
            buffer.WriteByte(ConstEtx);

            var data = new byte[buffer.Length];
            // Rewinds to the start so Read copies all that was written; Length equals the bytes
            // written, since writes only ever appended.
            buffer.Seek(0, SeekOrigin.Begin);
            buffer.Read(data, 0, (int)buffer.Length);
            buffer.Close();
            return data;
        }
        #endregion

        #region Properties

        #endregion //Properties
    }
}
