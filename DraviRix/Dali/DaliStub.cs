/*
 * Stands in for a DALI bus adaptor with no hardware behind it. Write only logs the frame bytes and
 * reports Success. Read offers a default answer in a modal input box: the next entry of the
 * expected-answer list, or "0" when the list is unset or empty. It then maps the user's choice to
 * a result and a data byte. The IDaliDebug.ExpectedAnswers setter and Read share the answer array
 * and its index. The timing properties are plain storage with no effect on Write or Read.
 * ReadInputData forwards to the provider given through SetProvider.
 */
using System;
using DraviRix.Generic;
using System.Windows.Forms;
using DraviRix.Utilities;

namespace DraviRix.Dali
{
    /// <summary>
    /// Test adaptor that accepts every write and asks the user for every read result through an
    /// input box.
    /// </summary>
    class DaliStub :
        IDali
       ,IDaliDebug
       ,IExpectedAnswerProvider
    {
        /// <summary>
        /// Set once by the constructor and returned by IBus.BusId.
        /// </summary>
        int busId;
        int[] ExpectedAnswers;
        /// <summary>
        /// Counts reads since the list was last assigned and keeps growing past the last index;
        /// Read clamps it with Math.Min, so it never indexes out of range.
        /// </summary>
        int CurrentExpectedAnswer;
        IExpectedAnswer expectedAnswerHandler;

        private void Init()
        {
            this.SendTwiceTime = 80000;
        }

        #region Constructors

        public DaliStub(string resourceDescription, int busId)
        {
            this.busId = busId;
            this.ResourceDescription = resourceDescription;

            Logger.Instance.Log(Severity.Info, ToString(), "Creating a " + this.ResourceDescription + " DALI adaptor");
        }

        #endregion


        #region IDali Members

        /// <summary>
        /// Nothing is sent anywhere, so every write succeeds; data {0x01, 0xA0} is logged as " 0x01
        /// 0xa0".
        /// </summary>
        DaliResults IDali.Write(byte address, byte[] data, bool sendTwice)
        {
            string strdata = "";
            for (int i = 0; i < data.Length; i++)
            {
                strdata = strdata + " 0x" + data[i].ToString("x2");
            }
            Logger.Instance.Log(Severity.Verbose, ToString()
                , string.Format("IDali.Write: 0x{0:x2}{1}, Sendtwice: {2}, result: {3}", address, strdata, sendTwice, DaliResults.Success));

            return DaliResults.Success;
        }

        DaliResults IDali.Read(ref byte data)
        {
            DaliResults result = DaliResults.NoDataAvail;
            
            data = 0;
            // Default answer offered in the input box when no expected answers are set.
            string answerText = "0";

            // ExpectedAnswers is null until IDaliDebug.ExpectedAnswers is assigned; the default
            // answer is offered then.
            if(null != ExpectedAnswers && 0 != ExpectedAnswers.Length)
            {
                // Steps through the expected answers and then keeps offering the last one, e.g.
                // {5,7} gives 5, 7, 7, ...
                int nextAnswer = ExpectedAnswers[Math.Min(CurrentExpectedAnswer++, ExpectedAnswers.Length - 1)];
                answerText = nextAnswer.ToString();
            }
            // Blocks the calling thread on a modal dialog, so this must run where a UI can be
            // shown.
            DialogResult dialogResult = DraviRix.Utilities.UserInput.InputBox("Dali read result", "What value should be returned ?", ref answerText);
            // Cancel or closing the box gives Fail with data 0. With OK, "-1" gives NoDataAvail
            // and data stays 0. Any other entry must parse as an int and then as a byte from 0 to
            // 255, or Parse throws; for example "300" throws in byte.Parse.
            if (DialogResult.OK != dialogResult)
            {
                result = DaliResults.Fail;
            }
            else if (int.Parse( answerText ) == -1)
            {
                result = DaliResults.NoDataAvail;
            }
            else
            {
                // An answer of "200" returns data 200 with Success.
                data = byte.Parse(answerText);
                result = DaliResults.Success;
            }
            Logger.Instance.Log(Severity.Verbose, ToString()
                , string.Format("IDali.Read: 0x{0:x}, result: {1}", data, result));
            return result;
        }

        public short V_High
        {
            get;
            set;
        }  

        public short V_Low
        {
            get;
            set;
        }

        public byte RiseTime
        {
            get;
            set;
        }

        public byte FallTime
        {
            get;
            set;
        }

        public ushort HighTime
        {
            get;
            set;
        }

        public ushort LowTime
        {
            get;
            set;
        }

        public ushort postTxDelay
        {
            get;
            set;
        }

        public uint SendTwiceTime
        {
            get;
            set;
        }
        #endregion
        public string ResourceDescription
        {
            get;
            private set;
        }
        /// <summary>
        /// Of the IBus members, only BusId has a value; Name, BusType and BusStatus throw
        /// NotSupportedException, and Start and Stop report Success without doing anything.
        /// </summary>
        int IBus.BusId
        {
            get { return this.busId; }
        }

        string IBus.Name
        {
            get { throw new NotSupportedException(); }
        }

        BusTypes IBus.BusType
        {
            get { throw new NotSupportedException(); }
        }

        BusStatus IBus.BusStatus
        {
            get { throw new NotSupportedException(); }
        }

        BusResults IBus.Start()
        {
            return BusResults.Success;
        }

        BusResults IBus.Stop()
        {
            return BusResults.Success;
        }

        public void SetProvider(IExpectedAnswer expectedAnswerProvider)
        {
            this.expectedAnswerHandler = expectedAnswerProvider;
        }

        #region IDaliDebug Members
        int[] IDaliDebug.ExpectedAnswers
        {
            get { return ExpectedAnswers; }
            // Assigning a new list restarts the sequence from its first entry.
            set { ExpectedAnswers = value; CurrentExpectedAnswer = 0; }
        }
        #endregion
        #region IExpectedAnswerProvider Members

        /// <summary>
        /// Returns the provider's next value, or an empty string until SetProvider has been given a
        /// non-null provider.
        /// </summary>
        public string ReadInputData
        {
            get 
            {
                if (null != expectedAnswerHandler)
                {
                    return expectedAnswerHandler.GetNextValue();
                }
                return "";
            }
        }

        #endregion

        #region IsSanityCheck Members

        public bool IsSanityCheck
        {
            get { return false; }
        }

        #endregion

        #region IDali Members

        /// <summary>
        /// Throws rather than validating the timing properties, unlike the serial adaptors, so
        /// callers must not rely on it here.
        /// </summary>
        public bool CheckProperties()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IDali Members

        /// <summary>
        /// Reports a passing diagnostic with code 0x00 on every call.
        /// </summary>
        public bool RunDiagnostics(out byte diag)
        {
            
            diag = 0x00;
            return true;
        }

        #endregion
    }
}
