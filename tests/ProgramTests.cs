using System;
using System.IO;
using System.Reflection;
using ClosedXML.Excel;
using Xunit;

public class ProgramTests
{
    static readonly string klasor = Path.Combine(AppContext.BaseDirectory, "Kopyalanan");

    // Runs Main as a user does: a workbook whose second sheet "Liste" lists adlar under "Ad".
    static string Calistir(params string[] adlar)
    {
        string xlsx = Path.Combine(Path.GetTempPath(), "liste.xlsx");
        string mdb = Path.Combine(Path.GetTempPath(), "kaynak.mdb");
        using (var kitap = new XLWorkbook())
        {
            kitap.AddWorksheet("Ilk");
            var sayfa = kitap.AddWorksheet("Liste");
            sayfa.Cell(1, 1).Value = "Ad";
            for (int i = 0; i < adlar.Length; i++)
                sayfa.Cell(i + 2, 1).Value = adlar[i];
            kitap.SaveAs(xlsx);
        }
        File.WriteAllText(mdb, "kaynak");
        var cikti = new StringWriter();
        Console.SetOut(cikti);
        // One answer per line: workbook path, sheet, column, source file.
        Console.SetIn(new StringReader(xlsx + "\nListe]\nAd\n" + mdb + "\n"));
        Assembly.Load("Program").EntryPoint.Invoke(null, new object[] { new string[0] });
        return cikti.ToString();
    }

    [Fact]
    public void CopiesTheSourceOncePerRow()
    {
        // Start without Kopyalanan so the count covers only this run's copies.
        if (Directory.Exists(klasor))
            Directory.Delete(klasor, true);
        Assert.Contains("2 Adet Dosya oluştu", Calistir("Ali", "Veli"));
        Assert.Equal("kaynak", File.ReadAllText(Path.Combine(klasor, "Ali.mdb")));
        // Overwriting the copy with new text lets the second run show that a file already in
        // Kopyalanan is left untouched.
        File.WriteAllText(Path.Combine(klasor, "Ali.mdb"), "dolu");
        Calistir("Ali", "Can");
        Assert.Equal("dolu", File.ReadAllText(Path.Combine(klasor, "Ali.mdb")));
        Assert.True(File.Exists(Path.Combine(klasor, "Can.mdb")));
    }

    [Fact]
    public void RefusesANameOutsideKopyalanan()
    {
        // Reflection wraps whatever Main throws in TargetInvocationException, so the real error is
        // the inner one.
        var hata = Assert.Throws<TargetInvocationException>(() => Calistir("../kacak"));
        Assert.IsType<ArgumentException>(hata.InnerException);
    }
}
