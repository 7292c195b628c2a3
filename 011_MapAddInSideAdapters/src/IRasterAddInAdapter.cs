/*
 * Converts rasters between the add-in's Map.IRaster view and the IRasterContract used across the
 * boundary. The two static methods of IRasterAddInAdapter choose between unwrapping and wrapping.
 * An object that is already an adapter of the opposite direction is unwrapped to its source, and
 * anything else gets a new adapter. IRasterViewToContractAddInAdapter exposes a local view as a
 * contract, forwarding each member to the view and converting Origin points through
 * IPointAddInAdapter.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Policy;
using Map.Contracts;

namespace Map.AddInSideAdapters
{
    public class IRasterAddInAdapter
    {
        #region ContractToViewAdapter
        internal static IRaster ContractToViewAdapter(IRasterContract contract)
        {
            // Null maps to null in both directions.
            if (contract == null) return null;
            // Unwrapping applies only to an in-domain object whose exact type is the
            // view-to-contract adapter. A contract from another app domain, or of any other type
            // including a subclass, is wrapped. In a round trip, a view V sent out becomes adapter
            // C, and when C comes back here the same V is returned.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract))
                if (contract.GetType().Equals(typeof(IRasterViewToContractAddInAdapter)))
                    return ((IRasterViewToContractAddInAdapter)contract).GetSourceView();
            return new IRasterContractToViewAddInAdapter(contract);
        }
        #endregion

        #region ViewToContractAdapter
        internal static IRasterContract ViewToContractAdapter(IRaster view)
        {
            if (view == null) return null;
            // The exact type must match, so an IRasterContractToViewAddInAdapter is unwrapped to
            // the contract it was built from rather than wrapped a second time.
            if (view.GetType().Equals(typeof(IRasterContractToViewAddInAdapter)))
                return ((IRasterContractToViewAddInAdapter)view).GetSourceContract();
            return new IRasterViewToContractAddInAdapter(view);
        }
        #endregion

    }
    #region IRasterViewToContractAddInAdapter
    /// <summary>
    /// ContractBase supplies the IContract members, including lifetime token handling, that an
    /// object passed across the boundary as a contract needs.
    /// </summary>
    public class IRasterViewToContractAddInAdapter : ContractBase, Map.Contracts.IRasterContract
    {
        private Map.IRaster _view;

        public IRasterViewToContractAddInAdapter(Map.IRaster view)
        {
            this._view = view;
        }
        #region IRasterContract (view to contract adapter)
        /// <summary>
        /// Description: File
        /// Side: Both
        /// </summary>
        public string File
        {
            get
            {
                return this._view.File;
            }
            set
            {
                this._view.File = value;
            }
        }
        /// <summary>
        /// Description: Description
        /// Side: Both
        /// </summary>
        public string Description
        {
            get
            {
                return this._view.Description;
            }
            set
            {
                this._view.Description = value;
            }
        }
        /// <summary>
        /// Description: IsReadOnly
        /// Side: Both
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this._view.IsReadOnly;
            }
            set
            {
                this._view.IsReadOnly = value;
            }
        }
        /// <summary>
        /// Description: Height
        /// Side: Both
        /// </summary>
        public double Height
        {
            get
            {
                return this._view.Height;
            }
            set
            {
                this._view.Height = value;
            }
        }
        /// <summary>
        /// Description: Width
        /// Side: Both
        /// </summary>
        public double Width
        {
            get
            {
                return this._view.Width;
            }
            set
            {
                this._view.Width = value;
            }
        }
        /// <summary>
        /// Description: Origin
        /// Side: Both
        /// </summary>
        public Map.Contracts.IPointContract Origin
        {
            get
            {
                // Points are converted in each direction, so the contract side sees only
                // IPointContract and the view only IPoint.
                return IPointAddInAdapter.ViewToContractAdapter(this._view.Origin);
            }
            set
            {
                this._view.Origin = IPointAddInAdapter.ContractToViewAdapter(value);
            }
        }
        /// <summary>
        /// Description: Rotation
        /// Side: Both
        /// </summary>
        public double Rotation
        {
            get
            {
                return this._view.Rotation;
            }
            set
            {
                this._view.Rotation = value;
            }
        }
        /// <summary>
        /// Description: Affinity
        /// Side: Both
        /// </summary>
        public double Affinity
        {
            get
            {
                return this._view.Affinity;
            }
            set
            {
                this._view.Affinity = value;
            }
        }
        /// <summary>
        /// Description: SaveAs
        /// Side: Both
        /// </summary>
        public virtual void SaveAs(string name)
        {
            this._view.SaveAs(name);
        }
        #endregion

        #region IRasterViewToContractAddInAdapter helper methods
        /// <summary>
        /// ContractToViewAdapter uses this to return the original view when this adapter comes
        /// back.
        /// </summary>
        internal Map.IRaster GetSourceView()
        {
            return this._view;
        }
        #endregion
    }
    #endregion

}
