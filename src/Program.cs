/*
 * Copies one source file into a Kopyalanan folder beside the program, once per row of an Excel
 * sheet, naming each copy from a chosen column. Main reads four console inputs, reads the sheet
 * through the ACE OLEDB provider and passes each cell value to AccessOlustur, which does the copy.
 */
using System;
using System.Data.OleDb;
using System.IO;
 
namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Excelin adını yazınız. Örn: isimlistesi.xlsx");
            string exceldosya = Console.ReadLine();
            Console.WriteLine("Excelde verinin olduğu sayfanın adını yazınız Örn: Sayfa1");
            string sayfaadi = Console.ReadLine();
            Console.WriteLine("Excelde verinin olduğu sutun başlığını yazınız Örn: Ad");
            string sutun = Console.ReadLine();

            Console.WriteLine("Kaynak MDB adını yazınız. Örn: kaynak.mdb");
            string kaynakdosya = Console.ReadLine();
            
            OleDbConnection baglan = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + exceldosya + ";Extended Properties=Excel 8.0");
            int sayac = 0;
            
            baglan.Open();
            // Removing "]" keeps the name inside the bracketed identifier, and "$" marks a
            // worksheet: "Sayfa1" gives SELECT * FROM [Sayfa1$].
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM [" + (sayfaadi ?? "").Replace("]", "") + "$]", baglan);
            OleDbDataReader oku = cmd.ExecuteReader();
            
            while (oku.Read())
            {
                string dosyaadi = oku[sutun].ToString();
                // Every row read is counted, including rows whose copy already existed and was
                // skipped.
                sayac += 1;
                AccessOlustur(dosyaadi, kaynakdosya);
            }
            baglan.Close();
            Console.WriteLine(sayac + " Adet Dosya oluştu, kapatmak için enter yapınız.");
            Console.Read();

        }
        public static void AccessOlustur(string dosya, string kaynak)
        {
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Kopyalanan/"))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Kopyalanan/");
            }
            FileInfo dsy = new FileInfo(kaynak);
            string uzanti = dsy.Extension;
            string klasor = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + @"Kopyalanan/");
            // The copy keeps the source extension: dosya "Ali" with kaynak "kaynak.mdb" gives
            // .../Kopyalanan/Ali.mdb.
            string hedef = Path.GetFullPath(klasor + dosya + uzanti);
            // GetFullPath resolves ".." segments, so a value like "..\x" resolves outside klasor,
            // and the exception ends the run.
            if (!hedef.StartsWith(klasor, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Dosya adı Kopyalanan klasörünün dışını gösteriyor: " + dosya, "dosya");
            }
            // An existing target (a repeated value or an earlier run) is kept.
            if (File.Exists(hedef)) return;
            File.Copy(kaynak, hedef);
        }
        
    }
}
