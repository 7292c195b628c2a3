/*
 * Exposes an add-in-side IGeometry view through the Map.Contracts.IGeometryContract interface, so
 * the view can be handed across the add-in pipeline. Every member forwards to the single view held
 * in _view. Plain values such as flags, ID and NativeID pass straight through. Contract-typed
 * values are converted on each access by the static ViewToContractAdapter and
 * ContractToViewAdapter methods of the matching *AddInAdapter class, and setters run the opposite
 * conversion before storing into the view. Deriving from ContractBase supplies the IContract
 * plumbing the pipeline expects.
 */
using System;
using System.AddIn.Pipeline;

namespace Map.AddInSideAdapters
{
    public class IGeometryViewToContractAddInAdapter : ContractBase, Map.Contracts.IGeometryContract
    {
        /// <summary>
        /// Set once by the constructor and never replaced; the constructor does not check for null,
        /// so a null view makes every member throw NullReferenceException on first use.
        /// </summary>
        private IGeometry _view;

        public IGeometryViewToContractAddInAdapter(IGeometry view)
        {
            this._view = view;
        }

        public System.AddIn.Contract.IListContract<Map.Contracts.IGeometryContract> Geometries
        {
            get
            {
                // Builds a new wrapper over the view's list on every get, with one converter for
                // each direction: elements read through the contract list are converted view to
                // contract, and elements written are converted contract to view.
                return (System.AddIn.Pipeline.CollectionAdapters.ToIListContract<Map.IGeometry, Map.Contracts.IGeometryContract>(this._view.Geometries, new Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter), new Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter)));
            }
            set
            {
                // The pairing is reversed here: the incoming IListContract is wrapped as an
                // IList<IGeometry> whose reads convert contract to view, and that wrapped list is
                // what the view receives.
                this._view.Geometries = System.AddIn.Pipeline.CollectionAdapters.ToIList<Map.Contracts.IGeometryContract, Map.IGeometry>(value, new Converter<Map.Contracts.IGeometryContract, IGeometry>(IGeometryAddInAdapter.ContractToViewAdapter), new Converter<IGeometry, Map.Contracts.IGeometryContract>(IGeometryAddInAdapter.ViewToContractAdapter));
            }
        }
        public Map.Contracts.IDataItemContract Data
        {
            get
            {
                // Nothing is cached; the conversion runs again on every read.
                return (IDataItemAddInAdapter.ViewToContractAdapter(this._view.Data));
            }
            set
            {
                this._view.Data = IDataItemAddInAdapter.ContractToViewAdapter(value);
            }
        }
        public Map.Contracts.IFeatureContract GeometryFeature
        {
            get
            {
                return (IFeatureAddInAdapter.ViewToContractAdapter(this._view.GeometryFeature));
            }
            set
            {
                this._view.GeometryFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }
        public Map.Contracts.IFeatureContract ThemeFeature
        {
            get
            {
                return (IFeatureAddInAdapter.ViewToContractAdapter(this._view.ThemeFeature));
            }
            set
            {
                this._view.ThemeFeature = IFeatureAddInAdapter.ContractToViewAdapter(value);
            }
        }
        public Map.Contracts.GeometryType Type
        {
            get
            {
                // Read-only on the contract side; the view's enum value is mapped to the contract
                // enum through GeometryTypeAddInAdapter.
                return (GeometryTypeAddInAdapter.ViewToContractAdapter(this._view.Type));
            }
        }
        public bool IsSelected
        {
            get
            {
                return (this._view.IsSelected);
            }
            set
            {
                this._view.IsSelected = value;
            }
        }
        public bool UseTheme
        {
            get
            {
                return (this._view.UseTheme);
            }
            set
            {
                this._view.UseTheme = value;
            }
        }
        public Map.Contracts.IBoxContract BoundingBox
        {
            get
            {
                // Read-only; the view's box is converted to a contract each time it is read.
                return (IBoxAddInAdapter.ViewToContractAdapter(this._view.BoundingBox));
            }
        }
        public Guid ID
        {
            get
            {
                return (this._view.ID);
            }
            set
            {
                this._view.ID = value;
            }
        }
        public bool Visible
        {
            get
            {
                return (this._view.Visible);
            }
            set
            {
                this._view.Visible = value;
            }
        }
        public bool HasFeature
        {
            get
            {
                return (this._view.HasFeature);
            }
        }
        public Map.Contracts.ILayerContract Layer
        {
            get
            {
                return (ILayerAddInAdapter.ViewToContractAdapter(this._view.Layer));
            }
            set
            {
                this._view.Layer = ILayerAddInAdapter.ContractToViewAdapter(value);
            }
        }
        public bool IsTransient
        {
            get
            {
                return (this._view.IsTransient);
            }
            set
            {
                this._view.IsTransient = value;
            }
        }
        public string NativeID
        {
            get
            {
                return (this._view.NativeID);
            }
            set
            {
                this._view.NativeID = value;
            }
        }
        public virtual void ClearTheme()
        {
            this._view.ClearTheme();
        }
        public virtual void UpdateData()
        {
            this._view.UpdateData();
        }
        public virtual string GetGML(Map.Contracts.GMLversion version, double tolerance)
        {
            // Only the version enum needs mapping to the view's type; tolerance and the returned
            // GML string cross unchanged.
            return (this._view.GetGML(GMLversionAddInAdapter.ContractToViewAdapter(version), tolerance));
        }
        public virtual Map.Contracts.IDataItemContract GetData()
        {
            // Unlike the Data property, this calls the view's GetData method and then converts
            // whatever it returns.
            return (IDataItemAddInAdapter.ViewToContractAdapter(this._view.GetData()));
        }
        /// <summary>
        /// Lets code in this assembly get back the original view from the adapter instead of
        /// wrapping the adapter in another layer.
        /// </summary>
        internal IGeometry GetSourceView()
        {
            return (this._view);
        }
    }
}
