/*
 * Stands in for the serial wire. SendRequest records each request and takes the next scripted
 * result, which is R_MB_OK once the queue is empty. Only on R_MB_OK does it store the request's
 * write words into Registers and then fill its read buffer from them, so a request that both
 * writes and reads sees its own write. It then sets status, and reports Exception only with
 * R_MB_EX.
 */
using System.Collections.Generic;
using RalsaRo;

namespace PelbeDex.Tests
{
    /// <summary>
    /// The far end of the wire for request-list tests: each request is answered at once with the
    /// next scripted result, and reads are filled from a register map (low byte first).
    /// </summary>
    class FakeInterface : PelbemexInterface
    {
        public readonly Queue<Interface_Returns> Results = new Queue<Interface_Returns>();
        public Interface_Exception_Codes Exception = Interface_Exception_Codes.NoException;
        public readonly Dictionary<int, ushort> Registers = new Dictionary<int, ushort>();
        public readonly List<InterfaceRequest> Sent = new List<InterfaceRequest>();
        public bool Disposed;

        public override void SendRequest(InterfaceRequest request)
        {
            Sent.Add(request);
            var result = Results.Count > 0 ? Results.Dequeue() : Interface_Returns.R_MB_OK;
            if (result == Interface_Returns.R_MB_OK)
            {
                // Each word is two bytes, low byte first: the bytes 0x34, 0x12 at index2 store
                // 0x1234 at address2.
                for (int i = 0; i < request.quantity2 && request.data2 != null; i++)
                    Registers[request.address2 + i] = (ushort)(request.data2[request.index2 + 2 * i] | request.data2[request.index2 + 2 * i + 1] << 8);
                for (int i = 0; i < request.quantity1 && request.data1 != null; i++)
                {
                    // A register that was never set reads as zero.
                    Registers.TryGetValue(request.address1 + i, out ushort value);
                    request.data1[request.index1 + 2 * i] = (byte)value;
                    request.data1[request.index1 + 2 * i + 1] = (byte)(value >> 8);
                }
            }
            status.exception_code = result == Interface_Returns.R_MB_EX ? Exception : Interface_Exception_Codes.NoException;
            status.return_code = result;
        }

        public override void Dispose() { Disposed = true; }
    }
}
