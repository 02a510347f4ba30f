/*
 * Tests the remote-trading byte framing and its back-office subclass, which must behave the same
 * apart from the type of data object they raise. NewFraming builds either framer, adds each raised
 * frame to the given list, and prepares the state machine; Feed pushes bytes one at a time as
 * chars. The tests pin the frame layout, recovery from noise and partial input, and two frames
 * back to back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALRANIA.ProtocolFraming;
using TALRANIA.ProtocolFraming.BackOffice;
using TALRANIA.ProtocolFraming.MIFrame;
using TALRANIA.ProtocolFraming.RemoteTrading;
using Xunit;

namespace TALRANIA.Tests
{
    public class RemoteTradingFramingTests
    {
        private static RemoteTradingFraming NewFraming(bool backOffice, List<MIData> frames)
        {
            // Both framers are used through the RemoteTradingFraming type, so every test runs the
            // same calls against each.
            RemoteTradingFraming framing = backOffice ? new BackOfficeFraming() : new RemoteTradingFraming();
            framing.OnNewFrame += (s, e) => frames.Add((MIData)e.Data);
            framing.InitStateMachine();
            framing.ResetStateMachine();
            return framing;
        }

        private static void Feed(RemoteTradingFraming framing, IEnumerable<byte> bytes)
        {
            foreach (byte b in bytes)
            {
                framing.ProcessStream((char)b);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CreateFrame_WritesHeaderSequencePacketTypeAndEveryFieldEndingInStx(bool backOffice)
        {
            RTChangePasswordDataRequest req = new RTChangePasswordDataRequest();
            req.UserId = "u1";
            req.OldPassword = "";
            req.NewPassword = "new";

            byte[] frame = NewFraming(backOffice, new List<MIData>()).CreateFrame(req);

            // "S21" starts the frame, then the sequence number ("0" by default), packet type "51"
            // and every field, each ending in STX, and ETX closes it. The empty OldPassword still
            // gets its STX, so field positions stay fixed.
            Assert.Equal("S21\u00020\u000251\u0002u1\u0002\u0002new\u0002\u0003", Encoding.ASCII.GetString(frame));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ProcessStream_ReadsFrameFedInPiecesAfterNoise(bool backOffice)
        {
            List<MIData> frames = new List<MIData>();
            RemoteTradingFraming framing = NewFraming(backOffice, frames);
            RTCheckConnectDataRequest req = new RTCheckConnectDataRequest();
            req.SequenceNumber = "17";
            req.UserId = "u1";
            req.TerminalId = "T-9";
            byte[] frame = framing.CreateFrame(req);

            // Noise holding broken headers and stray STX/ETX, none of which makes a frame.
            Feed(framing, Encoding.ASCII.GetBytes("xS2S1\u0003S21x\u0002\u0003SS2"));
            // The first nine bytes, fed right after the noise, start a frame but must not raise
            // it.
            Feed(framing, frame.Take(9));
            Assert.Empty(frames);
            // All bytes but the last still raise nothing, so only the closing ETX completes the
            // frame.
            Feed(framing, frame.Skip(9).Take(frame.Length - 10));
            Assert.Empty(frames);
            Feed(framing, frame.Skip(frame.Length - 1));

            MIData got = Assert.Single(frames);
            // The regular framer raises RTData and the back-office framer raises BackOfficeData.
            Assert.IsType(backOffice ? typeof(BackOfficeData) : typeof(RTData), got);
            Assert.Equal("17", got.SequenceNumber);
            Assert.Equal("53", got.PacketType);
            Assert.Equal(new[] { "u1", "T-9" }, got.Fields);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ProcessStream_RaisesEachOfTwoFramesInOneStream(bool backOffice)
        {
            List<MIData> frames = new List<MIData>();
            RemoteTradingFraming framing = NewFraming(backOffice, frames);
            RTAllClientDataRequest first = new RTAllClientDataRequest();
            first.UserId = "a";
            RTServerDateDataRequest second = new RTServerDateDataRequest();

            // Both frames arrive as one continuous stream, so the parser must restart after the
            // first ETX.
            Feed(framing, framing.CreateFrame(first).Concat(framing.CreateFrame(second)));

            Assert.Equal(2, frames.Count);
            Assert.Equal(new[] { "a" }, frames[0].Fields);
            Assert.Equal("64", frames[1].PacketType);
            // A request with no fields is read back with an empty field list, not with one empty
            // field.
            Assert.Empty(frames[1].Fields);
        }
    }
}
