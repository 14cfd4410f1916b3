/*
 * Holds two failures at once: the primary load failure as InnerException, and a second exception
 * raised while that failure was being handled. The second one is saved into serialization data and
 * read back under the key NestedException. ToString lays out the type and message, then the
 * primary and nested text, each between start and end markers.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace CrtImplementationDetails
{
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		// Fields
		private Exception _NestedException;
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		// Methods
		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			this.NestedException = nestedException;
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// This key must match the one the serialization constructor reads, or the nested
			// exception is lost on a round trip.
			info.AddValue("NestedException", this.NestedException, typeof(Exception));
		}

		public override string ToString()
		{
			object[] args = new object[4];
			args[0] = base.GetType();
			// A null message, inner exception or nested exception each becomes an empty string, so
			// the format prints a blank there instead of failing.
			args[1] = (base.Message == null) ? string.Empty : base.Message;
			args[2] = base.InnerException?.ToString() ?? string.Empty;
			args[3] = this.NestedException?.ToString() ?? string.Empty;
			return string.Format(formatString, args);
		}

		// Properties
		public Exception NestedException
		{
			get
			{
				return this._NestedException;
			}
			set
			{
				this._NestedException = value;
			}
		}
	}

}
