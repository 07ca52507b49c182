using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ElfSerwis.Tests
{
    /// <summary>Drives ElfSerwis's forms: private members by name, modal message boxes closed and recorded.</summary>
    static class Pomoc
    {
        const BindingFlags Wszystkie = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Pole<T>(object o, string nazwa)
        {
            var t = o.GetType();
            while (t.GetField(nazwa, Wszystkie) == null)
                t = t.BaseType;
            return (T)t.GetField(nazwa, Wszystkie).GetValue(o);
        }
        public static void Ustaw(object o, string nazwa, object w) => o.GetType().GetField(nazwa, Wszystkie).SetValue(o, w);
        public static object Wywolaj(object o, string nazwa, params object[] a) =>
            o.GetType().GetMethods(Wszystkie).First(m => m.Name == nazwa && m.GetParameters().Length == a.Length).Invoke(o, a);
        public static string Tekst(object o, string kontrolka)
        {
            var k = Pole<object>(o, kontrolka);
            return (string)k.GetType().GetProperty("Text").GetValue(k);
        }

        /// <summary>Runs a handler; every message box it shows is answered and its text returned.</summary>
        public static List<string> Kliknij(object o, string handler, DialogResult odpowiedz = DialogResult.OK) =>
            Komunikaty(() => Wywolaj(o, handler, null, EventArgs.Empty), odpowiedz);

        /// <summary>Runs an action; message boxes are answered and their texts returned, a file dialog opens in `plik`'s folder and is given `plik`, whatever folder Mono remembered.</summary>
        public static List<string> Komunikaty(Action akcja, DialogResult odpowiedz = DialogResult.OK, FileDialog dialog = null, string plik = null)
        {
            var teksty = new List<string>();
            if (dialog != null)
                dialog.InitialDirectory = Path.GetDirectoryName(plik);
            var zegar = new System.Windows.Forms.Timer { Interval = 30 };
            zegar.Tick += (s, e) =>
            {
                // The dialog is answered once it lists its folder: Mono fills that list on a worker thread, which must not outlive the dialog.
                if (dialog != null && Pole<Form>(dialog, "form").Visible && Pole<ListView>(dialog, "mwfFileView").Items.Count > 0)
                {
                    Pole<Control>(dialog, "fileNameComboBox").Text = plik;
                    Pole<Button>(dialog, "openSaveButton").PerformClick();
                }
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                    {
                        teksty.Add(f.GetType().GetField("msgbox_text", Wszystkie)?.GetValue(f) as string);
                        f.DialogResult = odpowiedz;
                    }
            };
            zegar.Start();
            try { akcja(); }
            finally { zegar.Dispose(); }
            return teksty;
        }

        public static T Nowy<T>(params object[] a) => (T)Activator.CreateInstance(typeof(T), Wszystkie, null, a, null);

        /// <summary>Shows a dialog modelessly, so that its Load runs.</summary>
        public static T Pokaz<T>(T f) where T : Form
        {
            Komunikaty(() => f.Show());
            return f;
        }

        public static string Plik(string nazwa, params string[] linie)
        {
            var katalog = Path.Combine(Path.GetTempPath(), "ElfSerwis.Tests");
            Directory.CreateDirectory(katalog);
            var sciezka = Path.Combine(katalog, nazwa);
            if (linie.Length > 0)
                File.WriteAllLines(sciezka, linie);
            else
                File.Delete(sciezka);
            return sciezka;
        }

        /// <summary>The report the Narzędzia menu writes from the meter's state.</summary>
        public static string Raport(ElfSerwis f)
        {
            var plik = string.Format("Raporty/{0}-{1} raporty.txt", DateTime.Now.Year, DateTime.Now.Month);
            File.Delete(plik);
            Xunit.Assert.Empty(Kliknij(f, "generujRaportToolStripMenuItem_Click"));
            return File.ReadAllText(plik);
        }

        public static string Res(string klucz) => new System.Resources.ResourceManager("ElfSerwis.ElfSerwisRes", typeof(ElfSerwis).Assembly).GetString(klucz);

        /// <summary>The main window, loaded as Program starts it: without konfiguracja.bin, behind the permission message.</summary>
        public static ElfSerwis Otworz(List<string> komunikaty = null)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl");
            var f = new ElfSerwis();
            var m = Komunikaty(() => f.Show());
            komunikaty?.AddRange(m);
            return f;
        }

        /// <summary>
        /// The main window given an in-memory permission set from KonfiguracjaElfSerwis's own constructor,
        /// with the lists that Elfik_Load fills for permitted tabs.
        /// </summary>
        public static ElfSerwis OtworzZUprawnieniami()
        {
            var f = Otworz();
            Ustaw(f, "konfiguracja", new KonfiguracjaElfSerwis());
            Pole<ComboBox>(f, "comboBoxJednCiepla").Items.AddRange(new object[] { "kWh", "GJ", "Gcal" });
            foreach (var n in new[] { "comboBoxTypImp1", "comboBoxTypImp2", "comboBoxTypImp3", "comboBoxTypImp4" })
                Pole<ComboBox>(f, n).Items.AddRange(new object[] { "m3 [l/imp]", "m3 [imp/l]", "kWh [imp/kWh]" });
            Pole<ComboBox>(f, "comboBoxGodzZapisDM").Items.AddRange(Enumerable.Range(0, 24).Select(i => (object)i.ToString()).ToArray());
            Pole<ComboBox>(f, "comboBoxDzienZapisM").Items.AddRange(Enumerable.Range(1, 28).Select(i => (object)i.ToString()).ToArray());
            Pole<ComboBox>(f, "comboBoxMiesiacZapisR").Items.AddRange(Enumerable.Range(1, 12).Select(i => (object)i.ToString()).ToArray());
            Kliknij(f, "buttonOdswiezKorpus_Click");
            return f;
        }
    }
}
