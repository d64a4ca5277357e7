// Stand-in for SQL Server, which can't be had here. It listens on 127.0.0.1:1433 and speaks the part
// of TDS 7.4 that Mono's System.Data.SqlClient uses: pre-login (no encryption), login (accepted), and
// RPC calls of stored procedures. Each procedure runs as the PostgreSQL function of the same name,
// with the values as parameters in the order received: a set comes back as rows, any other value as
// the return status, and a PostgreSQL error as a SQL Server error.
// Usage: dotnet SqlServer.dll [Npgsql connection string]
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Npgsql;

var dataSource = NpgsqlDataSource.Create(args.Length > 0 ? args[0]
    : "Host=127.0.0.1;Username=restoran;Password=restoran;Database=restoran");
var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => Serve(client)) { IsBackground = true }.Start();
}

void Serve(TcpClient client)
{
    using (client)
    {
        var stream = client.GetStream();
        try
        {
            while (true)
            {
                var (type, message) = Receive(stream);
                var w = new BinaryWriter(new MemoryStream());
                // Login messages get a LOGINACK whatever user name and password they carry, and
                // any other message except pre-login or RPC, such as a SQL batch, gets an error.
                // SQL Server checks the credentials and runs batches.
                if (type == 0x12) PreLogin(w);
                else if (type == 0x10) LogIn(w);
                else if (type == 0x03) Rpc(message, w);
                else Error(w, "The SQL Server stand-in runs stored procedures only.", 0xFD);
                Send(stream, ((MemoryStream)w.BaseStream).ToArray());
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException) { }
    }
}

(byte, byte[]) Receive(Stream stream)
{
    var message = new MemoryStream();
    var header = new byte[8];
    while (true)
    {
        stream.ReadExactly(header);
        var body = new byte[(header[2] << 8 | header[3]) - 8];
        stream.ReadExactly(body);
        message.Write(body);
        if ((header[1] & 1) != 0) return (header[0], message.ToArray());
    }
}

void Send(Stream stream, byte[] data)
{
    // Packets of at most 4096 bytes, the size the client starts with, type 4 (tabular result).
    for (int offset = 0, id = 1; ; id++)
    {
        int n = Math.Min(4088, data.Length - offset);
        bool last = offset + n == data.Length;
        stream.Write([0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id, 0]);
        stream.Write(data, offset, n);
        offset += n;
        if (last) return;
    }
}

void PreLogin(BinaryWriter w)
{
    // Options VERSION, ENCRYPTION (2: not supported), INSTOPT and MARS, then their data at offset 21.
    w.Write(new byte[] { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF });
    w.Write(new byte[] { 16, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00, 0x00 });
}

void LogIn(BinaryWriter w)
{
    // ENVCHANGE: the collation, then LOGINACK for TDS 7.4, then DONE.
    w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5);
    w.Write(collation); w.Write((byte)0);
    const string name = "Microsoft SQL Server";
    w.Write((byte)0xAD); w.Write((ushort)(10 + 2 * name.Length)); w.Write((byte)1);
    w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
    BVarChar(w, name);
    w.Write(new byte[] { 16, 0, 0x07, 0xD0 });
    Done(w, 0xFD, 0, 0);
}

void Rpc(byte[] m, BinaryWriter w)
{
    int p = BitConverter.ToInt32(m, 0); // past ALL_HEADERS
    int nameLength = BitConverter.ToUInt16(m, p);
    string procedure = Encoding.Unicode.GetString(m, p + 2, 2 * nameLength);
    p += 2 + 2 * nameLength + 2;
    var values = new List<object>();
    while (p < m.Length)
    {
        // Parameter names are skipped, so the values bind to the PostgreSQL function by position.
        // SQL Server matches named parameters by name.
        p += 1 + 2 * m[p] + 1; // name and status
        byte type = m[p++];
        if (type == 0x26) // INTN
        {
            int length = m[++p];
            values.Add(length == 0 ? DBNull.Value : length == 8 ? BitConverter.ToInt64(m, p + 1)
                : length == 4 ? BitConverter.ToInt32(m, p + 1) : (object)(short)(length == 2 ? BitConverter.ToInt16(m, p + 1) : m[p + 1]));
            p += 1 + length;
        }
        else if (type == 0x6A || type == 0x6C) // DECIMALN, NUMERICN
        {
            int scale = m[p + 2], length = m[p + 3];
            if (length == 0) values.Add(DBNull.Value);
            else
            {
                var value = (decimal)new BigInteger(m.AsSpan(p + 5, length - 1), isUnsigned: true) / Pow10(scale);
                values.Add(m[p + 4] == 0 ? -value : value);
            }
            p += 4 + length;
        }
        else if (type == 0xA7 || type == 0xAF || type == 0xE7 || type == 0xEF) // (N)VARCHAR, (N)CHAR
        {
            int length = BitConverter.ToUInt16(m, p + 7);
            var encoding = type >= 0xE7 ? Encoding.Unicode : Encoding.Latin1;
            values.Add(length == 0xFFFF ? DBNull.Value : encoding.GetString(m, p + 9, length));
            p += 9 + (length == 0xFFFF ? 0 : length);
        }
        else { Error(w, $"The SQL Server stand-in takes no parameter of type 0x{type:X2}.", 0xFE); return; }
    }
    // Only the last part of the procedure name is kept, lowercased, so any schema or database
    // qualifier is ignored. SQL Server resolves it.
    string function = procedure.Split('.').Last().Trim('[', ']').ToLowerInvariant();
    try
    {
        using var connection = dataSource.OpenConnection();
        var kind = new NpgsqlCommand("select proretset, prorettype = 'void'::regtype from pg_proc where proname = $1", connection);
        kind.Parameters.Add(new NpgsqlParameter { Value = function });
        bool returnsSet = false, returnsVoid = false;
        using (var reader = kind.ExecuteReader())
            if (reader.Read()) (returnsSet, returnsVoid) = (reader.GetBoolean(0), reader.GetBoolean(1));
        var call = new NpgsqlCommand($"select * from \"{function.Replace("\"", "\"\"")}\"("
            + string.Join(", ", values.Select((_, i) => "$" + (i + 1))) + ")", connection);
        foreach (var value in values) call.Parameters.Add(new NpgsqlParameter { Value = value });
        int status = 0;
        if (returnsSet) Rows(call, w);
        else if (returnsVoid) call.ExecuteNonQuery();
        else if (call.ExecuteScalar() is var value and not DBNull and not null) status = Convert.ToInt32(value);
        w.Write((byte)0x79); w.Write(status); // RETURNSTATUS
        Done(w, 0xFE, 0, 0);
    }
    catch (NpgsqlException e)
    {
        w.BaseStream.SetLength(0);
        Error(w, e is PostgresException pe ? pe.MessageText : e.Message, 0xFE);
    }
}

void Rows(NpgsqlCommand call, BinaryWriter w)
{
    using var reader = call.ExecuteReader();
    var rows = new List<object[]>();
    while (reader.Read())
    {
        var row = new object[reader.FieldCount];
        reader.GetValues(row);
        rows.Add(row);
    }
    // COLMETADATA: each column nullable, typed after its .NET type; decimals take the largest scale.
    w.Write((byte)0x81); w.Write((ushort)reader.FieldCount);
    var scales = new byte[reader.FieldCount];
    var texts = new bool[reader.FieldCount];
    for (int i = 0; i < reader.FieldCount; i++)
    {
        var type = reader.GetFieldType(i);
        w.Write(0); w.Write((ushort)1);
        if (type == typeof(int) || type == typeof(long)) w.Write(new byte[] { 0x26, (byte)(type == typeof(int) ? 4 : 8) });
        else if (type == typeof(DateTime)) w.Write(new byte[] { 0x2A, 7 });
        else if (type == typeof(decimal))
        {
            scales[i] = (byte)rows.Select(r => r[i] is decimal d ? d.Scale : 0).DefaultIfEmpty(0).Max();
            w.Write(new byte[] { 0x6A, 17, 38, scales[i] });
        }
        else { texts[i] = true; w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(collation); }
        BVarChar(w, reader.GetName(i));
    }
    foreach (var row in rows)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < row.Length; i++)
        {
            object value = row[i];
            if (value is DBNull) w.Write(texts[i] ? new byte[] { 0xFF, 0xFF } : new byte[] { 0 });
            else if (value is int n) { w.Write((byte)4); w.Write(n); }
            else if (value is long l) { w.Write((byte)8); w.Write(l); }
            else if (value is DateTime t)
            {
                // DATETIME2(7): 100 ns units of the day in 5 bytes, then days since 0001-01-01 in 3 bytes.
                w.Write((byte)8);
                w.Write(BitConverter.GetBytes(t.TimeOfDay.Ticks), 0, 5);
                w.Write(BitConverter.GetBytes((int)(t.Date.Ticks / TimeSpan.TicksPerDay)), 0, 3);
            }
            else if (value is decimal d)
            {
                var magnitude = new BigInteger(Math.Abs(d) * Pow10(scales[i])).ToByteArray(isUnsigned: true);
                w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1));
                w.Write(magnitude); w.Write(new byte[16 - magnitude.Length]);
            }
            else { var text = Encoding.Unicode.GetBytes(value.ToString()); w.Write((ushort)text.Length); w.Write(text); }
        }
    }
    Done(w, 0xFF, 0x11, rows.Count); // DONEINPROC with a row count
}

void Error(BinaryWriter w, string message, byte done)
{
    // ERROR: number 50000, state 1, class 16, the message, server and procedure names, line.
    w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 1 + 4));
    // Every error gets number 50000 here, whatever the PostgreSQL error was. SQL Server reports
    // its own error number for each error.
    w.Write(50000); w.Write((byte)1); w.Write((byte)16);
    w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
    w.Write((byte)0); w.Write((byte)0); w.Write(1);
    Done(w, done, 0x02, 0);
}

void Done(BinaryWriter w, byte token, ushort status, long count)
{
    w.Write(token); w.Write(status); w.Write((ushort)0); w.Write(count);
}

void BVarChar(BinaryWriter w, string text)
{
    w.Write((byte)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
}

decimal Pow10(int scale) => (decimal)BigInteger.Pow(10, scale);
