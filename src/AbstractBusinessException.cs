using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LCARS_Terminal
{
	/// <summary>
	/// Base class for all business related Exceptions.
	/// Provides functionality for adding custom Data to exceptions.
	/// </summary>
	[Serializable]
	public abstract class AbstractBusinessException : Exception
	{
		/// <summary>
		/// Construcor used for creating a new instance.
		/// An error message must be specified.
		/// </summary>
		protected AbstractBusinessException(String message) : base(message)
		{}

		/// <summary>
		/// Serialization constructor. 
		/// Must be implemented for instances to be serializable.
		/// </summary>
		protected AbstractBusinessException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		/// <summary>
		/// A collection of key/value pairs that provide additional user-defined information about the exception.
		/// </summary>
		/// <value>
		/// An object implementing IDictionary that represents a collection of key/value pairs. The default is an empty collection.
		/// </value>
		[IgnoreDataMember]
		[XmlIgnore]
		public override System.Collections.IDictionary Data 
		{
			// The override exists only to carry the IgnoreDataMember and XmlIgnore attributes, so
			// the untyped dictionary stays out of XML and data-contract serialization. Reads still
			// return the base Exception dictionary, and binary serialization through the
			// serialization constructor keeps it.
			get { return base.Data;	}
		}
	}
}
