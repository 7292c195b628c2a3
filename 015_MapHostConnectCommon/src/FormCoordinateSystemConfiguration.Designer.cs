using System.Windows.Forms;
namespace Map.Host.Connect.Common
{
    partial class FormCoordinateSystemConfiguration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.dataSetCoordinateSystems = new Map.Host.Connect.Common.DataSetCoordinateSystems();
			this.coordinateSystemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ePSGDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.hostNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetCoordinateSystems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.coordinateSystemBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToOrderColumns = true;
			this.dataGridView1.AutoGenerateColumns = false;
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ePSGDataGridViewTextBoxColumn,
            this.hostNameDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn});
			this.dataGridView1.DataSource = this.coordinateSystemBindingSource;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Size = new System.Drawing.Size(284, 262);
			this.dataGridView1.TabIndex = 0;
			// 
			// dataSetCoordinateSystems
			// 
			this.dataSetCoordinateSystems.DataSetName = "DataSetCoordinateSystems";
			this.dataSetCoordinateSystems.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// coordinateSystemBindingSource
			// 
			this.coordinateSystemBindingSource.DataMember = "CoordinateSystem";
			this.coordinateSystemBindingSource.DataSource = this.dataSetCoordinateSystems;
			// 
			// ePSGDataGridViewTextBoxColumn
			// 
			this.ePSGDataGridViewTextBoxColumn.DataPropertyName = "EPSG";
			this.ePSGDataGridViewTextBoxColumn.HeaderText = "EPSG";
			this.ePSGDataGridViewTextBoxColumn.Name = "ePSGDataGridViewTextBoxColumn";
			this.ePSGDataGridViewTextBoxColumn.Width = 61;
			// 
			// hostNameDataGridViewTextBoxColumn
			// 
			this.hostNameDataGridViewTextBoxColumn.DataPropertyName = "HostName";
			this.hostNameDataGridViewTextBoxColumn.HeaderText = "HostName";
			this.hostNameDataGridViewTextBoxColumn.Name = "hostNameDataGridViewTextBoxColumn";
			this.hostNameDataGridViewTextBoxColumn.Width = 82;
			// 
			// descriptionDataGridViewTextBoxColumn
			// 
			this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
			this.descriptionDataGridViewTextBoxColumn.HeaderText = "Description";
			this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
			this.descriptionDataGridViewTextBoxColumn.Width = 85;
			// 
			// FormCoordinateSystemConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.dataGridView1);
			this.Name = "FormCoordinateSystemConfiguration";
			this.Text = "CoordinateSystem Configuration";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCoordinateSystemConfiguration_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetCoordinateSystems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.coordinateSystemBindingSource)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

		private DataGridView dataGridView1;
		private DataGridViewTextBoxColumn ePSGDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn hostNameDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
		private BindingSource coordinateSystemBindingSource;
		private DataSetCoordinateSystems dataSetCoordinateSystems;

    }
}
