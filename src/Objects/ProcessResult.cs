/*
 * Carries an outcome status and an accumulated message for an operation made of several steps.
 * Instances come only from the static factories. Each read of SUCCESS, FAILURE or NORESULT builds
 * a new object, so callers may change what they get. AddResult folds each step's outcome into the
 * status and appends the step's message through AddMessage.
 */
using TeldeVik.Utilities;

namespace TeldeVik.Objects
{
    public enum ResultStatus
    {
        S_OK,
        E_FAIL,
        E_PART_FAIL,
        E_CANCEL,
        E_NO_RESULT
    }
    public class ProcessResult
    {
        private ProcessResult(ResultStatus result, string msg)
        {
            Result = result;
            Message = msg;
        }

        public string Message
        {
            get;
            set;
        }
        public ResultStatus Result
        {
            get;
            set;
        }
        /// <summary>
        /// The separator is inserted only when a message already exists, so the first message is
        /// stored without a leading separator.
        /// </summary>
        public void AddMessage(string msg, string separater)
        {
            if(StringUtils.StringValid(Message))
            {
                Message = Message + separater + msg;
            }
            else
            {
                Message = msg;
            }
        }
        /// <summary>
        /// The status moves as a small state machine. From E_NO_RESULT, a success gives S_OK, and a
        /// later failure turns that into E_PART_FAIL. A failure first gives E_FAIL, and a later
        /// success also turns that into E_PART_FAIL. E_PART_FAIL and E_CANCEL are never changed
        /// here.
        /// </summary>
        public void AddResult(bool success, string msg, string separater)
        {
            if(success)
            {
                if(Result == ResultStatus.E_FAIL)
                {
                    Result = ResultStatus.E_PART_FAIL;
                }
                if(Result == ResultStatus.E_NO_RESULT)
                {
                    Result = ResultStatus.S_OK;
                }
            }
            else
            {
                if(Result == ResultStatus.E_NO_RESULT)
                {
                    Result = ResultStatus.E_FAIL;
                }
                if (Result == ResultStatus.S_OK)
                {
                    Result = ResultStatus.E_PART_FAIL;
                }
            }
            AddMessage(msg, separater);
        }
        #region shared
        public static ProcessResult Create(ResultStatus result,string msg)
        {
            return CreateInstance(result, msg);
        }
        public static ProcessResult Create(ResultStatus success)
        {
            return CreateInstance(success, string.Empty);
        }

        public static ProcessResult SUCCESS
        {
            get { return Create(ResultStatus.S_OK); }
        }
        public static ProcessResult FAILURE
        {
            get { return Create(ResultStatus.E_FAIL); }
        }
        public static ProcessResult NORESULT
        {
            get { return Create(ResultStatus.E_NO_RESULT); }
        }
        private static ProcessResult CreateInstance(ResultStatus sucess, string msg)
        {
            return new ProcessResult(sucess, msg);
        }
        #endregion
    }
}
