/*
 * Opens DALI bus adapters through DaliFactory by resource string and checks a command and queries
 * against DaliAdapterBus, which puts gear at the given short addresses for the listed resources
 * while it is in scope. Open gets the IDali, raises DataReceived on it, starts it as an IBus and
 * wraps it in DaliFunctional. The tests then stop the bus through the static DaliFunctional.Dali.
 * The STUB adapter answers from the input boxes that Desktop.Run fills, and the macro adapter
 * records the calls as code.
 */
using System;
using System.Linq;
using DraviRix;
using DraviRix.Dali;
using Stubs.DaliAdapters;
using Stubs.SerialLine;
using Xunit;

namespace Tests.DraviRix
{
    /// <summary>
    /// The bus adapters DaliFactory opens, on their stand-ins with control gear.
    /// </summary>
    public class DaliAdapterTests
    {
        /// <summary>
        /// The adapter for the resource string, started, with the event Mono's serial port lacks.
        /// </summary>
        internal static DaliFunctional Open(string resource)
        {
            IDali dali = DaliFactory.Instance.GetIDali(resource);
            DataReceived.Raise(dali);
            ((IBus)dali).Start();
            // DaliFunctional.Dali then holds this adapter, which the tests use to stop the bus.
            return new DaliFunctional(dali);
        }

        [Theory]
        [InlineData("DALI_TCP::127.0.0.1")]
        [InlineData("DIGIDIM_DALI::COM41")]
        [InlineData("DYNA_VISION_DALI::COM42")]
        [InlineData("USB_DYNA_VISION_DALI::COM43")]
        [InlineData("LICHTVISION_GATEWAY::COM44")]
        [InlineData("DALI_BM::COM45")]
        [InlineData("DALI_SERIAL_TEST::COM46")]
        public void AnAdapterSendsACommandAndAnswersAQueryOrNoAnswer(string resource)
        {
            // Gear at short address 3 answers on this resource while the using block lasts.
            using (new DaliAdapterBus(new[] { resource }, new[] { "3" }))
            {
                DaliFunctional func = Open(resource);
                // Recalling the minimum level first fixes the level that the query reads back,
                // which comes back as 1.
                func.Command(DaliUtils.SetAddress(new Dali_RECALL_MIN_LEVEL(), (byte)DaliAddress.SHORT_3));

                int level = func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_3));
                // No gear is at address 4, so the query returns -1.
                int absent = func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_4));

                ((IBus)DaliFunctional.Dali).Stop();
                Assert.Equal(new[] { 1, -1 }, new[] { level, absent });
            }
        }

        [Fact]
        public void TheStubBusAnswersEachReadWithWhatTheUserTypes()
        {
            // STUB asks for each answer in an input box, so no bus is started.
            var func = new DaliFunctional(DaliFactory.Instance.GetIDali("STUB"));
            IDaliObject query = DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_3);
            int[] answers = null;

            // The third input box is cancelled.
            Desktop.Run(() => answers = new[] { func.Query(query), func.Query(query), func.Query(query) }, new[] { "254" }, new[] { "-1" });

            // The first box gives 254, the second -1, and the cancelled third reads as -5.
            Assert.Equal(new[] { 254, -1, -5 }, answers);
        }

        [Fact]
        public void AMacroAroundAnAdapterRecordsWhatGoesToTheGear()
        {
            using (new DaliAdapterBus(new[] { "DALI_BM::COM52" }, new[] { "3" }))
            {
                // Open raises DataReceived only on the macro wrapper it gets, so the inner DALI_BM
                // adapter gets its own here.
                DataReceived.Raise(DaliFactory.Instance.GetIDali("DALI_BM::COM52"));
                DaliFunctional func = Open("DALI_MACRO::DALI_BM::COM52");
                // DaliFunctional.Dali is the adapter of the last DaliFunctional made, here the
                // macro wrapper.
                var recorder = (IMacroRecorder)DaliFunctional.Dali;
                // Only calls between Record and Stop go into Code.
                recorder.Record();
                func.Command(DaliUtils.SetAddress(new Dali_RECALL_MIN_LEVEL(), (byte)DaliAddress.SHORT_3));
                int level = func.Query(DaliUtils.SetAddress(new Dali_QUERY_ACTUAL_LEVEL(), (byte)DaliAddress.SHORT_3));
                recorder.Stop();

                ((IBus)DaliFunctional.Dali).Stop();
                Assert.Equal(1, level);
                // Code holds C# statements on a variable named dalifunc, written as this test's
                // own call.
                Assert.Contains("dalifunc.Command(DaliUtils.SetAddress(new Dali_RECALL_MIN_LEVEL(), (byte)DaliAddress.SHORT_3));", recorder.Code);
                Assert.Contains("new Dali_QUERY_ACTUAL_LEVEL()", recorder.Code);
            }
        }
    }
}
