/*
 * Drives InterfaceRequestList against FakeInterface, whose Results queue sets the outcome of each
 * send and whose Sent log records the requests. The tests pin when a send counts as good or bad,
 * where failed repeating requests go in the queue, and how Modbus exception replies are tallied in
 * Diagnostics. In each case a Process call reads the previous send's result before sending the
 * next request.
 */
using System.Linq;
using RalsaRo;
using Xunit;

namespace PelbeDex.Tests
{
    public class InterfaceRequestListTests
    {
        [Fact]
        public void FirstProcessSendsWithoutCountingAFailure()
        {
            var wire = new FakeInterface();
            var list = new InterfaceRequestList(wire);
            // repeat keeps the request queued after it completes. The first Process has no earlier
            // result, so it counts nothing; the second reads that send's result as good and sends
            // the request again.
            list.InsertAtEnd(new InterfaceRequest { command = 3, slave = 1, quantity1 = 1, data1 = new byte[2], repeat = true });

            list.Process();
            list.Process();

            Assert.Equal(2, wire.Sent.Count);
            Assert.Equal(1, list.Diagnostics.GoodCommCount);
            Assert.Equal(0, list.Diagnostics.BadCommCount);
            Assert.Equal(0, list.Diagnostics.UnknownErrorCount);
        }

        /// <summary>
        /// A request's first failure is re-sent at once; its later failures wait behind the rest of
        /// the queue.
        /// </summary>
        [Fact]
        public void FirstFailureRetriesAtOnceAndLaterOnesGoToTheBack()
        {
            var wire = new FakeInterface();
            wire.Results.Enqueue(Interface_Returns.R_MB_TO);
            wire.Results.Enqueue(Interface_Returns.R_MB_TO);
            var list = new InterfaceRequestList(wire);
            list.InsertAtEnd(new InterfaceRequest { command = 3, slave = 1, address1 = 10, quantity1 = 1, data1 = new byte[2], repeat = true });
            list.InsertAtEnd(new InterfaceRequest { command = 3, slave = 1, address1 = 20, quantity1 = 1, data1 = new byte[2], repeat = true });

            for (int i = 0; i < 4; i++)
                list.Process();

            // Trace: Process 1 sends 10. Process 2 reads the first timeout and re-sends 10 at
            // once. Process 3 reads the second timeout, moves 10 behind 20 and sends 20. Process 4
            // reads 20's good result, which clears the run of bad results, and sends 10.
            Assert.Equal(new[] { 10, 10, 20, 10 }, wire.Sent.Select(r => (int)r.address1));
            Assert.Equal(2, list.Diagnostics.TimeoutCount);
            Assert.Equal(2, list.Diagnostics.BadInARowMax);
            Assert.Equal(0, list.Diagnostics.BadInARowCount);
        }

        /// <summary>
        /// Every exception reply counts in ExceptionCount, and the four standard codes also in their
        /// own counter.
        /// </summary>
        [Theory]
        [InlineData(Interface_Exception_Codes.IllegalFunction, "IllegalFunctionCount")]
        [InlineData(Interface_Exception_Codes.IllegalDataAddress, "IllegalDataAddressCount")]
        [InlineData(Interface_Exception_Codes.IllegalDataValue, "IllegalDataValueCount")]
        [InlineData(Interface_Exception_Codes.SlaveFailure, "SlaveFailureCount")]
        public void ExceptionRepliesAreCountedByCode(Interface_Exception_Codes code, string counter)
        {
            var wire = new FakeInterface { Exception = code };
            wire.Results.Enqueue(Interface_Returns.R_MB_EX);
            var list = new InterfaceRequestList(wire);
            list.InsertAtEnd(new InterfaceRequest { command = 3, slave = 1, quantity1 = 1, data1 = new byte[2], repeat = true });

            // The second Process reads the exception result of the first send.
            list.Process();
            list.Process();

            // Takes every field whose name starts with Illegal, plus SlaveFailureCount, and
            // expects only the counter for this row's code to be 1.
            var counts = typeof(InterfaceDiagnostics).GetFields().Where(f => f.Name.StartsWith("Illegal") || f.Name == "SlaveFailureCount");
            Assert.Equal(1, list.Diagnostics.ExceptionCount);
            Assert.All(counts, f => Assert.Equal(f.Name == counter ? 1 : 0, f.GetValue(list.Diagnostics)));
        }
    }
}
