using System;
using System.Xml.Linq;

namespace Ixdalin.Utilities
{
	/// <summary>
	/// Отображает уникальный id объекта на отдельно взятом устройстве
	/// </summary>
	[Serializable]
	public class InstanceId
	{
		/// <summary>
		/// Пустой id
		/// </summary>
		public static readonly InstanceId Empty = new InstanceId(Guid.Empty, Guid.Empty);

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="objectId">id объекта</param>
		/// <param name="serverId">id устройства</param>
		public InstanceId(Guid objectId, Guid serverId)
		{
			ObjectId = objectId;
			ServerId = serverId;
		}

		/// <summary>
		/// id объекта
		/// </summary>
		public Guid ObjectId { get; private set; }

		/// <summary>
		/// id устройства
		/// </summary>
		public Guid ServerId { get; private set; }

		/// <summary>
		/// Сравнение с другим экземпляром InstanceId
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(InstanceId other)
		{
			if ((object) other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			if (other.ObjectId.Equals(ObjectId))
			{
				return other.ServerId.Equals(ServerId);
			}
			return false;
		}

		/// <summary>
		/// Сравнение объекта с текущим экземпляром InstanceId
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// Exact type match, so an instance of a derived type never equals an InstanceId.
			if (obj.GetType() != typeof (InstanceId))
			{
				return false;
			}
			return Equals((InstanceId) obj);
		}

		/// <summary>
		/// перегрузка оператора <code>==</code>
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static bool operator ==(InstanceId left, InstanceId right)
		{
			// object.Equals(a, b) returns true when both are null and false when only one is;
			// otherwise it calls the virtual Equals.
			return Equals(left, right);
		}

		/// <summary>
		/// перегрузка оператора <code>!=</code>
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static bool operator !=(InstanceId left, InstanceId right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Получение хэш-кода
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// Uses the same two fields Equals compares, keeping hashing consistent. unchecked
				// lets the multiply wrap instead of throwing.
				return (ObjectId.GetHashCode()*397) ^ ServerId.GetHashCode();
			}
		}

		/// <summary>
		/// перегрузка ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Format is objectId@serverId, with each Guid in its default hyphenated form.
			return $"{ObjectId}@{ServerId}";
		}

		/// <summary>
		/// Определение id сервера с присваиванием уникального id (Guid)
		/// </summary>
		/// <param name="serverId"></param>
		/// <returns></returns>
		public static InstanceId NewInstanceId(Guid serverId)
		{
			return new InstanceId(Guid.NewGuid(), serverId);
		}

		/// <summary>
		/// Формирование XML-элемента InstanceId
		/// </summary>
		/// <returns></returns>
		public XElement GetXmlElement()
		{
			// Guids are written in default format, which Guid.Parse in GetFromXml reads back.
			var element = new XElement("InstanceId", new XAttribute("objectId", ObjectId.ToString()),
				new XAttribute("serverId", ServerId.ToString()));
			return element;
		}

		/// <summary>
		/// Получение элемента InstanceId из XML
		/// </summary>
		/// <returns>InstanceId или null</returns>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="FormatException"></exception>
		/// <exception cref="OverflowException"></exception>
		public static InstanceId GetFromXml(int xmlVersion, XElement xElement)
		{
			if (xElement == null)
			{
				throw new ArgumentNullException(nameof(xElement));
			}
			// An element with another name yields null rather than an exception.
			if (xElement.Name != "InstanceId")
			{
				return null;
			}

			// A missing attribute makes Attribute return null, so .Value throws
			// NullReferenceException. Malformed text throws FormatException.
			var objectId = Guid.Parse(xElement.Attribute("objectId").Value);
			var serviceId = Guid.Parse(xElement.Attribute("serverId").Value);
			return new InstanceId(objectId, serviceId);
		}
	}
}
