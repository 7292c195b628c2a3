/*
 * Shows the coordinate-system table in a grid and keeps it in the XML file whose path the
 * constructor receives. The file is loaded if it exists, and written on close when there are edits
 * and the user agrees to save.
 */
using System;
using System.Windows.Forms;

using System.IO;

namespace Map.Host.Connect.Common
{
    public partial class FormCoordinateSystemConfiguration : Form
    {
        string config = "";
        public FormCoordinateSystemConfiguration(String config)
        {
            InitializeComponent();
            this.config = config;
            if(File.Exists(config))
            {
                this.dataSetCoordinateSystems.ReadXml(config);
                // Marks the loaded rows unchanged, so HasChanges at closing reports only the
                // user's edits.
                this.dataSetCoordinateSystems.AcceptChanges();
            }

            
        }

        private void FormCoordinateSystemConfiguration_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Commits a cell still being edited, so HasChanges sees it.
            this.Validate();
            if(this.dataSetCoordinateSystems.HasChanges())
            {
                if (MessageBox.Show("Do you want to save your changes", "You made changes", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.dataSetCoordinateSystems.AcceptChanges();
                    this.dataSetCoordinateSystems.WriteXml(config);
                    this.DialogResult = DialogResult.Yes;
                }
                else
                {
                    this.DialogResult = DialogResult.No;
                }
            }

        }
    }
}
