/*
 * A serializable business exception for an illegal state; its three constructors and GetObjectData
 * only forward to AbstractBusinessException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace LCARS_Terminal
{
	[Serializable]
	public class IllegalStateException : AbstractBusinessException
	{
		public IllegalStateException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Passes a null message to the base constructor.
		/// </summary>
		public IllegalStateException()
			: base(null)
		{
		}

		protected IllegalStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
