using Bentley.Interop.MicroStationDGN;
using System;

namespace Map.Host.Connect.Common
{
	/// <summary>
	/// Registered with the application's model-change events; passes each change on as
	/// ModelChanged with the change type and the model.
	/// </summary>
	public class ModelChangedEventHandler : IModelChangeEvents
	{
		public event Action<ModelChangedEventArgs> ModelChanged;

		public class ModelChangedEventArgs
		{
			public MsdModelChangeType ChangeType { get; set; }
			public ModelReference Model { get; set; }
		}

		public void ModelChange(ModelReference model, MsdModelChangeType change)
		{
			if (ModelChanged != null)
			{
				ModelChanged(new ModelChangedEventArgs { ChangeType = change, Model = model });
			}
		}
	}
}
