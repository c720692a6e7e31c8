using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace DiffExtract
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Header byte arrays that hold ASCII text rather than binary data.
        /// </summary>
        private static readonly string[] m_TextFields = { "GameTitle", "GameCode", "ManufacturerCode" };

        public Form1()
        {
            InitializeComponent();
        }

        private void m_OpenButton_Click(object sender, EventArgs e)
        {
            if (m_OpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                OpenFile(m_OpenFileDialog.FileName);
            }
        }

        /// <summary>
        /// Lists every public field of the file's header, then of its banner, in struct order.
        /// </summary>
        public void OpenFile(string fileName)
        {
            NDSFileFormat file = new NDSFileFormat(fileName);
            m_ListView.BeginUpdate();
            m_ListView.Items.Clear();
            AddFields(file.GetHeader());
            AddFields(file.GetBanner());
            m_ListView.EndUpdate();
        }

        private void AddFields(object value)
        {
            foreach (FieldInfo field in value.GetType().GetFields())
            {
                m_ListView.Items.Add(new ListViewItem(new string[] { field.Name, FormatValue(field.Name, field.GetValue(value)) }));
            }
        }

        private static string FormatValue(string name, object value)
        {
            byte[] bytes = value as byte[];
            if (bytes == null)
            {
                // Strings stay as they are; every other field is a number.
                return value as string ?? string.Format("0x{0:X}", value);
            }
            if (Array.IndexOf(m_TextFields, name) >= 0)
            {
                // Text shorter than its field is padded with NULs.
                return Encoding.ASCII.GetString(bytes).TrimEnd('\0');
            }
            return BitConverter.ToString(bytes);
        }
    }
}
