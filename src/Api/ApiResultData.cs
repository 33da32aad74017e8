/*
 * Builds the JSON envelope every API response shares: status code, message, trace id, host name,
 * end time, per-member errors and a payload. Success and Failure fill a fresh envelope, and AsJson
 * wraps it in an MVC ObjectResult. The generic subclass adds a typed payload under the same "data"
 * key.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json.Serialization;
using Moonlit;

namespace Sysato.Api
{
    public class ApiResultData<T> : ApiResultData
    {
        /// <summary>
        /// Hides the base object-typed Data with a separate typed property, so a value set through
        /// a base-typed reference is not seen through this one.
        /// </summary>
        [JsonPropertyName("data")]
        public new T Data { get; set; }
    }

    public class ApiResultData
    {
        public static int CodeInternalServerError = 500;
        public static int CodeBadRequestServerError = 400;

        public static int UnauthorizationError = 401;
        public static int AccessDenied = 403;

        [JsonPropertyName("debugInfomation")]
        public string DebugInformation { get; set; } = "";

        /// <summary>
        /// Taken once when the object is built, in 24-hour form with no time zone.
        /// </summary>
        [JsonPropertyName("endAt")]
        public string EndAt { get; set; } = SystemClock.Now.ToString("yyyy-MM-dd HH:mm:ss");

        [JsonPropertyName("memberErrors")]
        public Dictionary<string, string> MemberErrors { get; set; } = new Dictionary<string, string>();

        public ApiResultData()
        {
            // Each envelope records the host that built it.
            this.ServerId = Dns.GetHostName();
        }

        [JsonPropertyName("serverId")]
        public string ServerId { get; set; }

        [JsonPropertyName("msg")]
        public string? Message { get; set; }

        [JsonPropertyName("code")]
        public int Code { get; set; }

        [JsonPropertyName("data")]
        public object? Data { get; set; }

        [JsonPropertyName("traceId")]
        public string TraceId { get; set; }

        public IActionResult AsJson()
        {
            // Passes the runtime type, so formatters see the concrete class, such as
            // ApiResultData<T>, rather than only the base.
            return new ObjectResult(this) { DeclaredType = this.GetType() };
        }

        public static int CodeSuccess = 200;

        /// <summary>
        /// With memberErrors null, MemberErrors stays the empty dictionary set at construction.
        /// </summary>
        public static ApiResultData Failure(string traceId, int code, string error, IDictionary<string, string>? memberErrors = null)
        {
            ApiResultData response = new ApiResultData()
            {
                TraceId = traceId,
                Message = error,
                Code = code,
            };

            if (memberErrors != null)
            {
                // Copies the pairs into a new dictionary instead of keeping the caller's instance.
                response.MemberErrors = memberErrors.ToDictionary(x => x.Key, x => x.Value);
                // A blank error falls back to a member error: error "" with {"name": "required"}
                // gives Message "required"; with several entries the pick follows dictionary
                // enumeration order.
                if (string.IsNullOrWhiteSpace(response.Message))
                {
                    if (response.MemberErrors.Values.Count > 0)
                    {
                        response.Message = response.MemberErrors.Values.FirstOrDefault();
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Code comes from CodeSuccess when called. Message stays null and MemberErrors stays
        /// empty.
        /// </summary>
        public static ApiResultData Success(string traceId, object data)
        {
            return new ApiResultData()
            {
                TraceId = traceId,
                Data = data,
                Code = CodeSuccess,
            };
        }
    }
}
