/*
 * Checks the wire format of the melrano message types. Messages written by PbMethodSerializer are
 * read back as a different type, or read back after their bodies are concatenated. Each
 * ProtoContract type in that namespace is also filled by reflection and round-tripped in both
 * directions between PbMethodSerializer and protobuf-net's default RuntimeTypeModel. The write and
 * read helpers each make one serializer call over a MemoryStream. The fill and value helpers share
 * a static counter, so each filled value differs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using melrano;
using Xunit;

namespace Weldarel.Tests
{
	public class ProtocolTests
	{
		static int next;

		static byte[] write(object o)
		{
			MemoryStream s = new MemoryStream();
			new PbMethodSerializer().Serialize(s, o);
			return s.ToArray();
		}

		static T read<T>(byte[] b)
		{
			return (T)new PbMethodSerializer().Deserialize(new MemoryStream(b), null, typeof(T));
		}

		[Fact]
		public void requestActionIsReadAsResponseActionAndUnknownFieldsSurvive()
		{
			// built as GGMethod.sendCommonVector and post build it
			CommonVector common = new CommonVector();
			common.aLong.AddRange(new long[] { 7, -1, 1L << 40, 0 });
			common.aString.AddRange(new[] { "Xin chào", "", "b" });
			Action hAction = new Action();
			hAction.actionId = 120;
			hAction.data = write(common);
			RequestData mRequest = new RequestData();
			mRequest.action = hAction;
			mRequest.session = "phien-1";
			// read as GGMethod.WaitForRequest reads a reply
			ResponseData hResponse = read<ResponseData>(write(mRequest));
			Assert.Single(hResponse.aAction);
			Assert.Equal(120, hResponse.aAction[0].actionId);
			CommonVector back = read<CommonVector>(hResponse.aAction[0].data);
			Assert.Equal(common.aLong, back.aLong);
			Assert.Equal(common.aString, back.aString);
			// field 1 (session) is unknown to ResponseData: kept as extension, written again
			Assert.Equal("phien-1", read<RequestData>(write(hResponse)).session);
		}

		[Fact]
		public void twoBodiesReadAsOneAppendRepeatedFieldsInOrder()
		{
			ResponseData first = new ResponseData();
			first.aAction.Add(new Action { actionId = 3 });
			first.aAction.Add(new Action { actionId = 1, data = new byte[] { 9 } });
			ResponseData second = new ResponseData();
			second.aAction.Add(new Action { actionId = 2 });
			// Concatenated protobuf bodies merge into one message and repeated fields append:
			// actions 3 and 1 from the first body and 2 from the second come out as 3, 1, 2.
			ResponseData both = read<ResponseData>(write(first).Concat(write(second)).ToArray());
			Assert.Equal(new[] { 3, 1, 2 }, both.aAction.Select(a => a.actionId));
			CommonVector a1 = new CommonVector(), a2 = new CommonVector();
			a1.aLong.AddRange(new long[] { 5, 4 });
			a2.aLong.Add(6);
			a2.aString.Add("x");
			// aLong gives 5, 4 and then 6. aString is empty in a1 and holds x in a2, so the merged
			// list holds only x.
			CommonVector merged = read<CommonVector>(write(a1).Concat(write(a2)).ToArray());
			Assert.Equal(new long[] { 5, 4, 6 }, merged.aLong);
			Assert.Equal(new[] { "x" }, merged.aString);
		}

		public static IEnumerable<object[]> contracts()
		{
			// Yields one theory case for each type in the serializer's assembly that lies in
			// namespace melrano and carries ProtoContract directly.
			return typeof(PbMethodSerializer).Assembly.GetTypes()
				.Where(t => t.Namespace == "melrano" && t.IsDefined(typeof(ProtoBuf.ProtoContractAttribute), false))
				.Select(t => new object[] { t });
		}

		// the attributes (read by protobuf-net's own model) agree with the serializer's field numbers
		[Theory, MemberData(nameof(contracts))]
		public void attributesAgreeWithSerializer(System.Type type)
		{
			// PbMethodSerializer's bytes are read by protobuf-net's model, and the model's bytes
			// are read by PbMethodSerializer. Each result is compared strictly with the filled
			// object.
			object filled = fill(type);
			ProtoBuf.Meta.RuntimeTypeModel model = ProtoBuf.Meta.RuntimeTypeModel.Default;
			Assert.Equivalent(filled, model.Deserialize(new MemoryStream(write(filled)), null, type), true);
			MemoryStream s = new MemoryStream();
			model.Serialize(s, filled);
			Assert.Equivalent(filled, new PbMethodSerializer().Deserialize(new MemoryStream(s.ToArray()), null, type), true);
		}

		static object fill(System.Type type)
		{
			object o = System.Activator.CreateInstance(type);
			foreach (PropertyInfo p in type.GetProperties())
			{
				// A generic property is read as a list the constructor has already created, not
				// set. It gets two elements so that repeated encoding is exercised.
				if (p.PropertyType.IsGenericType)
				{
					System.Collections.IList list = (System.Collections.IList)p.GetValue(o);
					list.Add(value(p.PropertyType.GetGenericArguments()[0]));
					list.Add(value(p.PropertyType.GetGenericArguments()[0]));
				}
				else
					p.SetValue(o, value(p.PropertyType));
			}
			return o;
		}

		static object value(System.Type t)
		{
			// next is static and never reset, so values keep growing across theory cases. For
			// example, at next = 3 an int is 3, a long is 2^40 + 3 (more than 32 bits) and a byte
			// array is {1, 3}; the byte wraps past 255. Any other type is filled recursively.
			next++;
			if (t == typeof(int)) return next;
			if (t == typeof(long)) return (1L << 40) + next;
			if (t == typeof(bool)) return true;
			if (t == typeof(string)) return "chữ " + next;
			if (t == typeof(byte[])) return new byte[] { 1, (byte)next };
			return fill(t);
		}
	}
}
