using System;
using System.Data;
using System.Windows.Forms;

namespace TC65Conf
{
	public partial class DataView : Form
	{
		/// <summary>
		/// Заголовок формы
		/// </summary>
		public sealed override String Text
		{
			// Sealed so that setting Text in the constructor cannot reach an override in a
			// subclass.
			get { return base.Text; }
			set { base.Text = value; }
		}
		/// <summary>
		/// Конструктор формы просмотра данных, полученных со счётчика
		/// </summary>
		/// <param name="ds">DataSet, в котором содержаться данные со счётчика</param>
		/// <param name="serial">номер счётчика, с которого данные получены</param>
		public DataView(DataSet ds, String serial)
		{
			InitializeComponent();

			// копируем таблицы с импульсами и авточтениями в DataSet формы
			this.dataSet1.Tables.Add(ds.Tables[3].Copy());
			// A table can belong to only one DataSet, so copies are added. Order matters: index 0
			// becomes the load profile, index 1 the readings.
			this.dataSet1.Tables.Add(ds.Tables[4].Copy());

			// запрещаем автоматическое создание столбцов в таблицах, так как
			// столбцы уже созданы в дизайнере и привязаныне необходимым данным
			this.grAu.AutoGenerateColumns = false;
			// This must be set before DataSource, or the grids add a column for every table field.
			this.grGr.AutoGenerateColumns = false;

			// присоединяем данные
			this.grGr.DataSource = this.dataSet1;
			this.grAu.DataSource = this.dataSet1;
			// These names replace the "d_gr" set in the designer for both grids.
			this.grGr.DataMember = this.dataSet1.Tables[0].TableName;
			this.grAu.DataMember = this.dataSet1.Tables[1].TableName;	

			// ставим заголовок
			this.Text = "Данные по счетчику с серийным номером '" + serial + "'";
		}
		/// <summary>
		/// Форматирование элементов таблицы с авточтениями перед выодом на экран
		/// </summary>
		private void grAu_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// если пустая ячейка - выходим
			if (e.Value == null)
				return;

			// значение ячейки в строковом формате
			String val = e.Value.ToString();

			// форматируем согласно номеру ячейки
			switch (e.ColumnIndex)
			{
				// Cases go by column position, so they must follow the designer column order.
				case 0: // столбец с датой, которая записана в формате целого числа
					// Int32.Parse throws if the stored value is not an integer.
					e.Value = Convertor.Int2DateTime(Int32.Parse(val));
					break;
				case 1: // столбец с направлением, которое записано в кодировке
					e.Value = Convertor.Direct2String(val);
					break;
                case 2: case 3: case 4: case 5: // окргуляем число до 6 разрядов
					// The cast needs a boxed Double. Any other numeric type throws
					// InvalidCastException.
					e.Value = Math.Round((Double)e.Value, 6);
					break;
				case 6: // столбец с типов авточтения, его расшифровываем
					// Any value other than "1" is shown as an auto-reading.
					e.Value = e.Value.ToString() == "1" ? "Текущие" : "Авточтения";
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Форматирование элементов таблицы с импульсами перед выодом на экран
		/// </summary>
		private void grGr_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// если пустая ячейка - выходим
			if (e.Value == null)
				return;

			// значение ячейки в строковом формате
			String val = e.Value.ToString();

			// форматируем согласно номеру ячейки
			switch (e.ColumnIndex)
			{
				// Columns 1 and 4 (number, quality code) are shown as stored.
				case 0: // столбец с датами, которые представлены в формате целого числа
					e.Value = Convertor.Int2DateTime(Int32.Parse(val));
					break;
				case 2: // столбец с направлениями, которые представлены в кодировке
					e.Value = Convertor.Direct2String(val);
					break;
				case 3: // столбец с значениями импульсов, округляем его до 6 разрядов
					e.Value = Math.Round((Double)e.Value, 6);
					break;
				default:
					break;
			}
		}
	}
}
