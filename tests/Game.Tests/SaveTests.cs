using System.IO;
using System.Reflection;
using ProtoBuf;
using SerializableClasses;
using Xunit;

// The engine and the game keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests {
	[Fact]
	public void ProfileWrittenByTheSerializerReadsBackAndSkipsUnknownFields() {
		StatProfile profile = new StatProfile("Test Device", "device-1");
		FieldInfo[] saved = typeof(StatProfile).GetFields();
		int n = 0;
		foreach (FieldInfo field in saved) {
			if (field.GetCustomAttribute<ProtoMemberAttribute>() != null && field.FieldType == typeof(int)) field.SetValue(profile, ++n * 7);
		}
		MySerializer serializer = new MySerializer();
		MemoryStream stream = new MemoryStream();
		serializer.Serialize(stream, profile);
		// A field from a newer save (number 200) that this model does not know.
		ProtoWriter writer = new ProtoWriter(stream, serializer, null);
		ProtoWriter.WriteFieldHeader(200, WireType.String, writer);
		ProtoWriter.WriteString("from the future", writer);
		writer.Close();

		stream.Position = 0;
		StatProfile read = (StatProfile)serializer.Deserialize(stream, null, typeof(StatProfile));

		Assert.Equal(71, n + 2);
		foreach (FieldInfo field in saved) {
			if (field.GetCustomAttribute<ProtoMemberAttribute>() != null) Assert.Equal(field.GetValue(profile), field.GetValue(read));
		}
	}
}
