// Part of the stand-in OTLP/HTTP log receiver: reads the protobuf wire format of an
// ExportLogsServiceRequest far enough to print each log record's body and attributes.
using System.Text;

namespace StandIn;

public static class OtlpLogs
{
    /// <summary>
    /// resource_logs (1) / scope_logs (2) / log_records (2): body (5) and attributes (6).
    /// </summary>
    public static IEnumerable<string> Records(byte[] request)
    {
        foreach (var resourceLogs in Messages(request, 1))
            foreach (var scopeLogs in Messages(resourceLogs, 2))
                foreach (var record in Messages(scopeLogs, 2))
                {
                    var body = Messages(record, 5).Select(AnyValue).FirstOrDefault() ?? "";
                    var attributes = Messages(record, 6).Select(kv =>
                        $"{Encoding.UTF8.GetString(Messages(kv, 1).FirstOrDefault() ?? [])}={Messages(kv, 2).Select(AnyValue).FirstOrDefault()}");
                    yield return $"body=\"{body}\" {string.Join(" ", attributes)}";
                }
    }

    private static string AnyValue(byte[] value)
    {
        foreach (var (field, wireType, number, bytes) in Fields(value))
        {
            switch (field)
            {
                case 1: return Encoding.UTF8.GetString(bytes!);
                case 2: return (number != 0).ToString();
                case 3: return ((long)number).ToString();
                case 4: return BitConverter.Int64BitsToDouble((long)number).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return "";
    }

    private static IEnumerable<byte[]> Messages(byte[] message, int field)
    {
        return Fields(message).Where(f => f.field == field && f.wireType == 2).Select(f => f.bytes!);
    }

    private static List<(int field, int wireType, ulong number, byte[]? bytes)> Fields(byte[] data)
    {
        var fields = new List<(int, int, ulong, byte[]?)>();
        int position = 0;
        while (position < data.Length)
        {
            ulong tag = Varint(data, ref position);
            int wireType = (int)(tag & 7);
            switch (wireType)
            {
                case 0:
                    fields.Add(((int)(tag >> 3), wireType, Varint(data, ref position), null));
                    break;
                case 1:
                    fields.Add(((int)(tag >> 3), wireType, BitConverter.ToUInt64(data, position), null));
                    position += 8;
                    break;
                case 2:
                    int length = (int)Varint(data, ref position);
                    fields.Add(((int)(tag >> 3), wireType, 0, data[position..(position + length)]));
                    position += length;
                    break;
                case 5:
                    fields.Add(((int)(tag >> 3), wireType, BitConverter.ToUInt32(data, position), null));
                    position += 4;
                    break;
                default:
                    return fields;
            }
        }
        return fields;
    }

    private static ulong Varint(byte[] data, ref int position)
    {
        ulong value = 0;
        for (int shift = 0; position < data.Length; shift += 7)
        {
            byte b = data[position++];
            value |= (ulong)(b & 0x7F) << shift;
            if (b < 0x80)
                break;
        }
        return value;
    }
}
