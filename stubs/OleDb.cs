// Stand-in for the Microsoft ACE OLEDB provider, which only Windows has: just the OleDb members
// that Program.cs calls, reading .xls and .xlsx workbooks with ExcelDataReader.
using System.IO;
using System.Text;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private readonly string yol;
        internal FileStream akis;

        public OleDbConnection(string connectionString)
        {
            int bas = connectionString.IndexOf("Data Source=") + 12;
            yol = connectionString.Substring(bas, connectionString.IndexOf(';', bas) - bas);
        }

        public void Open() { akis = File.OpenRead(yol); }

        public void Close() { akis.Dispose(); }
    }

    public class OleDbCommand
    {
        private readonly string komut;
        private readonly OleDbConnection baglanti;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            komut = cmdText;
            baglanti = connection;
        }

        // Reads "SELECT * FROM [Name$]": the rows of the sheet of that name.
        public OleDbDataReader ExecuteReader()
        {
            int bas = komut.IndexOf('[') + 1;
            string sayfa = komut.Substring(bas, komut.LastIndexOf("$]") - bas);
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            IExcelDataReader okuyucu = ExcelReaderFactory.CreateReader(baglanti.akis);
            while (okuyucu.Name != sayfa)
            {
                if (!okuyucu.NextResult())
                    throw new InvalidOperationException("Çalışma kitabında '" + sayfa + "' adlı sayfa yok.");
            }
            return new OleDbDataReader(okuyucu);
        }
    }

    public class OleDbDataReader
    {
        private readonly IExcelDataReader okuyucu;
        private readonly string[] basliklar;

        internal OleDbDataReader(IExcelDataReader okuyucu)
        {
            this.okuyucu = okuyucu;
            // The first row holds the column names (HDR=Yes).
            okuyucu.Read();
            basliklar = new string[okuyucu.FieldCount];
            for (int i = 0; i < basliklar.Length; i++)
                basliklar[i] = Convert.ToString(okuyucu.GetValue(i));
        }

        public bool Read() { return okuyucu.Read(); }

        public object this[string name]
        {
            get { return okuyucu.GetValue(Array.IndexOf(basliklar, name)) ?? DBNull.Value; }
        }
    }
}
