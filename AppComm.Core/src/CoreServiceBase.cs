using System;
using System.Globalization;
using System.Linq;
using System.ServiceModel.Channels;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Base of the service façades: the binding of the generated clients and the cache keys of the
	/// logged in employee.
	/// </summary>
	public abstract class CoreServiceBase
	{
		private readonly int employeeNumber;

		protected CoreServiceBase(int employeeNumber)
		{
			this.employeeNumber = employeeNumber;
		}

		/// <summary>
		/// SOAP over HTTPS whose credentials (ClientCredentials.UserName) are sent as HTTP Basic.
		/// </summary>
		protected static Binding GetCustomWsHttpsBinding()
		{
			var binding = new CustomBinding();
			binding.Elements.Add(new TextMessageEncodingBindingElement());
			binding.Elements.Add(new HttpsTransportBindingElement
			{
				AuthenticationScheme = System.Net.AuthenticationSchemes.Basic,
				MaxBufferSize = int.MaxValue,
				MaxReceivedMessageSize = int.MaxValue
			});
			return binding;
		}

		/// <summary>
		/// Builds a key from the employee number and the given parts, e.g. "4711_20261213000000"
		/// for one date. A null array gives the employee number alone. Dates are written
		/// culture-invariant, so a key is a stable, file-safe string.
		/// </summary>
		protected string CreateCacheKey(params object[] parameters)
		{
			var parts = new object[] { employeeNumber }.Concat(parameters ?? new object[0]);
			return string.Join("_", parts.Select(x => x is DateTime date ? date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) : Convert.ToString(x, CultureInfo.InvariantCulture)));
		}
	}
}
