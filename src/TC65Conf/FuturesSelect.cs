using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TC65Conf
{
    /// <summary>
    /// Выбор модулей мидлета. OK готовит копии jar и jad во временной папке: Upload удаляет
    /// их после загрузки, поэтому собственные файлы пользователя не отдаются.
    /// </summary>
    public partial class FuturesSelect : Form
    {
        /// <summary>
        /// Модули в порядке типов задач FTask; короткое имя годится для имени папки.
        /// </summary>
        private static readonly string[] Captions = { "Опрос счетчика", "Макеты", "IEC-104", "Прямой порт" };
        private static readonly string[] ShortNames = { "Meter", "Maket", "IEC104", "Direct" };
        private const string FeaturesAttribute = "Features";

        private string pathJar;

        public string ResultPath_Jar { get; private set; }
        public string ResultPath_Jad { get; private set; }
        public bool AllFuturesSelected { get; private set; }
        public string SelectedFeatures { get; private set; }

        public FuturesSelect(string pathMidlet)
        {
            InitializeComponent();

            pathJar = pathMidlet.Replace('\\', Path.DirectorySeparatorChar);
            foreach (string caption in Captions)
            {
                clbFeatures.Items.Add(caption, true);
            }
        }

        private void btPost_Click(object sender, EventArgs e)
        {
            string pathJad = Path.ChangeExtension(pathJar, ".jad");
            if (clbFeatures.CheckedIndices.Count == 0)
            {
                MessageBox.Show("Не выбран ни один модуль мидлета", "Ошибка");
                this.DialogResult = DialogResult.None;
                return;
            }
            if (!File.Exists(pathJad))
            {
                MessageBox.Show("Не найден файл " + pathJad, "Ошибка");
                this.DialogResult = DialogResult.None;
                return;
            }

            List<string> features = new List<string>();
            foreach (int i in clbFeatures.CheckedIndices)
            {
                features.Add(ShortNames[i]);
            }
            AllFuturesSelected = features.Count == Captions.Length;
            SelectedFeatures = string.Join("_", features.ToArray());

            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            ResultPath_Jar = Path.Combine(dir, Path.GetFileName(pathJar));
            ResultPath_Jad = Path.Combine(dir, Path.GetFileName(pathJad));
            File.Copy(pathJar, ResultPath_Jar);
            File.Copy(pathJad, ResultPath_Jad);
            File.AppendAllText(ResultPath_Jad, FeaturesAttribute + ": " + string.Join(",", features.ToArray()) + "\r\n");
        }
    }
}
