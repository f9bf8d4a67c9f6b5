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
            list.InsertAtEnd(new InterfaceRequest { command = 3, slave = 1, quantity1 = 1, data1 = new byte[2], repeat = true });

            list.Process();
            list.Process();

            Assert.Equal(2, wire.Sent.Count);
            Assert.Equal(1, list.Diagnostics.GoodCommCount);
            Assert.Equal(0, list.Diagnostics.BadCommCount);
            Assert.Equal(0, list.Diagnostics.UnknownErrorCount);
        }
    }
}
