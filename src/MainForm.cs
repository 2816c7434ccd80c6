/*
 * Colors combo-box items by drawing them in code. The constructor builds a ten-row table with ID,
 * TYPE and TEXT columns and binds it through a BindingSource to one combo box. It fills a second
 * combo box with the strings "1" to "10". Both boxes are set to OwnerDrawVariable, so painting
 * their items raises DrawItem. The bound handler looks up the row's TYPE to pick red, green or
 * blue, the unbound handler picks a color from the item's number, and both add to one shared
 * counter shown in a label.
 */
using System.Drawing;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace ColorComboBoxTest
{
	public class MainForm : Form
	{
		private ComboBox _testComboBox;
	    private ComboBox _testNonBindedComboBox;
	    private Label label1;
	    private Label label2;
	    private Label _drawItemCounterLabel;
        /// <summary>
        /// Kept as a field so the bound DrawItem handler can scan its rows for TYPE.
        /// </summary>
        private DataTable _testTable = null;
        private BindingSource _testSource = null;
        

        // Будет показывать, сколько генерируется событий draw_item в комбе
        // При обновлении combo-box-a вызывается несколько раз
        private int _drawItemCounter = 0;

        private IContainer components = null;

        public MainForm()
	    {
	        // Must run first: it creates the combo boxes and labels that the rest of the
	        // constructor configures.
	        InitializeComponent();

            #region Создаем тестовую таблицу

            _testTable = new DataTable();
            _testTable.Columns.Add(new DataColumn("ID", System.Type.GetType("System.Int32")));
            _testTable.Columns.Add(new DataColumn("TYPE", System.Type.GetType("System.Int32")));
            _testTable.Columns.Add(new DataColumn("TEXT", System.Type.GetType("System.String")));

            for (int i = 1; i <= 10; i++)
            {
                DataRow newRow = _testTable.NewRow();
                newRow["ID"] = i; 
                int type = 0;

                #region Определим тип строки
                // Rows 1 to 3 keep type 0, rows 4 to 6 get type 1, and rows 7 to 10 get type 2.
                if (i > 3 && i < 7)
                {
                    type = 1; //Green;
                }
                else if (i >= 7)
                {
                    type = 2; //Blue;
                }
                #endregion

                newRow["TYPE"] = type;
                newRow["TEXT"] = "Тестовая строка № " + i + " с типом " + type;
                _testTable.Rows.Add(newRow);
            }
            
            #endregion

            // Through the BindingSource, each item of the bound combo box is a DataRowView over
            // one table row, which the DrawItem handler relies on when it casts.
            _testSource = new BindingSource();
            _testSource.DataSource = _testTable;
            
            // The box shows the TEXT column, while SelectedValue comes from ID.
            _testComboBox.DisplayMember = "TEXT";
            _testComboBox.ValueMember = "ID";

            // Указываем источник даннх нашему Combo-box-у
            _testComboBox.DataSource = _testSource;

            // Указываем режим перерисовки как самостоятельный
            _testComboBox.DrawMode = DrawMode.OwnerDrawVariable;

            #region Заполняем комбо-бокс "Не-связанный"

            for (int i = 1; i < 11; i++)
            {
                _testNonBindedComboBox.Items.Add(i.ToString());
            }

            // Index 3 preselects the item "4".
            _testNonBindedComboBox.SelectedIndex = 3;

            #endregion

            _testNonBindedComboBox.DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// Обработка событий прорисовки комбо-бокса
        /// </summary>
        private void _testComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Посчитаем, сколько раз за время работы было вызвано событие отрисовки
            _drawItemCounter++;
            // The label is rewritten on every event, so it shows the running total from both boxes
            // together.
            _drawItemCounterLabel.Text = "Всего срабатываний DrawItem: " + _drawItemCounter;

            // Paints the item's background, including the selection highlight, before the text is
            // drawn over it.
            e.DrawBackground();

            ComboBox l_comboBox = (ComboBox) sender;

            // В зависимости от типа строки будем раскрашивать в разные цвета
            DataRowView drv = (DataRowView)l_comboBox.Items[e.Index];

            // TEXT and ID are read from the row behind the view.
            string text = drv.Row["TEXT"].ToString();
            int currentID = Convert.ToInt32(drv.Row["ID"]);
            int colorType = 0;

            // Scans the table for the row with the same ID; if none matches, colorType stays 0 and
            // the item is drawn red.
            foreach (DataRow row in _testTable.Rows)
            {
                int id = (int)row["ID"];

                // При найденном совпадении запоминаем ID и в зависимости от кода цвета 
                // будем прорисовываться определенным цветом
                if (id == currentID)
                {
                    colorType = (int)row["TYPE"];
                    break;
                }
            }

            Brush cb;

            // Mapping of type to color: 0 is red, 1 is green, and any other value is blue; for
            // example, row 5 has type 1 and is drawn green.
            if (colorType == 0)
            {
                cb = Brushes.Red;
            }
            else if (colorType == 1)
            {
                cb = Brushes.Green;
            }
            else
            {
                cb = Brushes.Blue;
            }

            // Text starts at the item's top-left corner, and no focus rectangle is drawn.
            e.Graphics.DrawString(text, l_comboBox.Font, cb, e.Bounds.X, e.Bounds.Y);
        }

        /// <summary>
        /// Обработка событий прорисовки комбо-бокса не-связанного
        /// </summary>
        private void _testNonBindedComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Посчитаем, сколько раз за время работы было вызвано событие отрисовки
            _drawItemCounter++;
            _drawItemCounterLabel.Text = "Всего срабатываний DrawItem: " + _drawItemCounter;

            // Прорисовываем
            ComboBox l_comboBox = (ComboBox)sender;

            // В случае не-связанного комбо-бокса получить искомое значение
            // несложно
            string text = l_comboBox.Items[e.Index].ToString();
            // Items hold the strings "1" to "10", so the conversion yields the number itself.
            int currentNumber = Convert.ToInt32(text);

            Brush textBrush;

            // Items 1 and 2 are red, 4 and 5 are green, and every other number falls to blue.
            if (currentNumber < 3)
            {
                textBrush = Brushes.Red;
            }
            else if (currentNumber > 3 && currentNumber < 6)
            {
                textBrush = Brushes.Green;
            }
            else
            {
                textBrush = Brushes.Blue;
            }

            // Called after the brush is chosen but before DrawString, so the text lands on top of
            // the background.
            e.DrawBackground();

            // Отрисовуем текст
            e.Graphics.DrawString(text, l_comboBox.Font, textBrush, e.Bounds.X, e.Bounds.Y);
        }

        /// <summary>
        /// Освобождение ресурсов (не относится до примера)
        /// </summary>
		protected override void Dispose(bool disposing)
	    {
			// The components container is released only on an explicit dispose, not when called
			// from a finalizer.
			if(disposing && components != null)
	            components.Dispose();

	        base.Dispose(disposing);
	    }

		#region Windows Form Designer generated code
        /// <summary>
        /// Создание формы (описание интерфейса, свойств и действий и т.д.) в конструкторе в коде не описывать
        /// </summary>
	    private void InitializeComponent()
	    {
            this._testComboBox = new System.Windows.Forms.ComboBox();
            this._testNonBindedComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._drawItemCounterLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _testComboBox
            // 
            this._testComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._testComboBox.FormattingEnabled = true;
            this._testComboBox.Location = new System.Drawing.Point(12, 30);
            this._testComboBox.MaxDropDownItems = 30;
            this._testComboBox.Name = "_testComboBox";
            this._testComboBox.Size = new System.Drawing.Size(381, 24);
            this._testComboBox.TabIndex = 0;
            this._testComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._testComboBox_DrawItem);
            // 
            // _testNonBindedComboBox
            // 
            this._testNonBindedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._testNonBindedComboBox.FormattingEnabled = true;
            this._testNonBindedComboBox.Location = new System.Drawing.Point(12, 84);
            this._testNonBindedComboBox.MaxDropDownItems = 30;
            this._testNonBindedComboBox.Name = "_testNonBindedComboBox";
            this._testNonBindedComboBox.Size = new System.Drawing.Size(381, 24);
            this._testNonBindedComboBox.TabIndex = 1;
            this._testNonBindedComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._testNonBindedComboBox_DrawItem);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(204, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Комбо-бокс с источником данных";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(380, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Комбо-бокс заполненный в ручную (более простая обработка)";
            // 
            // _evenCounterLabel
            // 
            this._drawItemCounterLabel.AutoSize = true;
            this._drawItemCounterLabel.Location = new System.Drawing.Point(9, 111);
            this._drawItemCounterLabel.Name = "_evenCounterLabel";
            this._drawItemCounterLabel.Size = new System.Drawing.Size(42, 16);
            this._drawItemCounterLabel.TabIndex = 3;
            this._drawItemCounterLabel.Text = "label3";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 156);
            this.Controls.Add(this._drawItemCounterLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._testNonBindedComboBox);
            this.Controls.Add(this._testComboBox);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Раскраска комбо-бокса";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
