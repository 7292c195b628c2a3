/*
 * Loads a typed DataSet from the XML file named at construction, shows its layers in the top grid
 * and the current layer's features in the grid below, and writes the whole DataSet back to that
 * same file on Save. The save button's DialogResult.OK also closes the form when shown modally.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Map.AddIn.MapManager.Models
{
    /// <summary>
    /// Edits the layer configuration file: the layers, and the features of the layer chosen.
    /// Save writes the file and closes, so the caller can read it again.
    /// </summary>
    public class FormConfig : Form
    {
        private readonly string configFile;
        private readonly DataSetConfig config = new DataSetConfig();
        private readonly BindingSource layers;
        private readonly BindingSource features;

        public FormConfig() : this(AddIn.Host.ReadVariable("ADDINDK_ORTOFOTO_CONFIG"))
        {
        }

        public FormConfig(string configFile)
        {
            this.configFile = configFile;
            // A missing file leaves the DataSet empty, and Save then creates the file.
            if (File.Exists(configFile))
            {
                config.ReadXml(configFile);
            }

            layers = new BindingSource(config, "Layer");
            // Binding through the relation makes this list follow whichever layer row is current.
            features = new BindingSource(layers, "Layer_Feature");
            var save = new Button { Name = "save", Text = "Gem", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            save.Click += (s, e) => Save();

            Text = "Kortlag";
            Width = 700;
            Height = 500;
            // Added first, this Fill grid is docked last, so it takes only the space the other
            // controls leave.
            Controls.Add(new DataGridView { Name = "features", DataSource = features, Dock = DockStyle.Fill });
            Controls.Add(new DataGridView { Name = "layers", DataSource = layers, Dock = DockStyle.Top, Height = 180 });
            Controls.Add(save);
            AcceptButton = save;
        }

        private void Save()
        {
            // Commits the grid's open cell edit and ends pending row edits, so the last typed
            // value reaches the written file.
            Validate();
            layers.EndEdit();
            features.EndEdit();
            config.WriteXml(configFile);
        }
    }
}
