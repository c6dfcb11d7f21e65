/*
 * CommonResult carries a success flag, an error message and a payload stored as object.
 * CommonResult<TPayload> casts that stored payload back to its type. The constructor chosen sets
 * the outcome: no arguments or a payload alone give success, and an error-only constructor always
 * gives failure. The static From and Fail helpers build typed results. Deconstruct allows
 * tuple-style unpacking, and the implicit bool conversion lets a result be tested directly in an
 * if.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public class CommonResult<TPayload> : CommonResult
    {
        public CommonResult(bool success, string error, TPayload payload = default) : base(success, error, payload)
        {
        }

        public CommonResult(string error, TPayload payload = default) : base(error, payload)
        {
        }

        public CommonResult(TPayload payload) : base(payload)
        {
        }

        public CommonResult()
        {
        }

        /// <summary>
        /// The base class keeps the payload as object, so this cast returns it as TPayload.
        /// </summary>
        public new TPayload Payload => (TPayload)base.Payload;

        public void Deconstruct(out bool success, out string error, out TPayload payload)
        {
            success = IsSuccess;
            error = ErrorMessage;
            payload = Payload;
        }
    }

    public class CommonResult
    {
        public CommonResult(bool success, string error, object payload = null)
        {
            IsSuccess = success;
            ErrorMessage = error;
            Payload = payload;
        }

        /// <summary>
        /// This is always a failure, even when error is null.
        /// </summary>
        public CommonResult(string error, object payload = null) : this(false, error, payload)
        {
        }

        /// <summary>
        /// Chaining to the parameterless constructor marks a payload-only result as successful.
        /// </summary>
        public CommonResult(object payload) : this()
        {
            Payload = payload;
        }

        public CommonResult()
        {
            IsSuccess = true;
        }

        /// <summary>
        /// Returns a new successful instance on each access.
        /// </summary>
        public static CommonResult Success => new CommonResult();

        public bool IsSuccess { get; }
        public string ErrorMessage { get; }
        public object Payload { get; }

        /// <summary>
        /// Copies success and error from result, but the payload comes from the argument, not from
        /// result.Payload.
        /// </summary>
        public static CommonResult<T> From<T>(CommonResult result, T payload = default) =>
            new CommonResult<T>(result.IsSuccess, result.ErrorMessage, payload);

        public static CommonResult<T> From<T>(string error, T payload = default) =>
            new CommonResult<T>(error, payload);

        public static CommonResult<T> From<T>(T payload = default) =>
            new CommonResult<T>(payload);

        public static CommonResult Fail(string error) =>
            new CommonResult(error);

        public static CommonResult<T> Fail<T>(string error, T payload = default) =>
            new CommonResult<T>(error, payload);

        /// <summary>
        /// A null result counts as false, so if (result) is safe to write when result may be null.
        /// </summary>
        public static implicit operator bool(CommonResult value) => value != null && value.IsSuccess;

        public void Deconstruct(out bool success, out string error)
        {
            success = IsSuccess;
            error = ErrorMessage;
        }

        public void Deconstruct(out bool success, out string error, out object payload)
        {
            success = IsSuccess;
            error = ErrorMessage;
            payload = Payload;
        }
    }
}
