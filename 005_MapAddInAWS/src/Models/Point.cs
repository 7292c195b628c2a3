/*
 * A point value for the address search that implements the host's IPoint interface. It carries the
 * X and Y given to the constructor, a Z that starts at zero, and an IsTransient flag. Each of
 * these four is a plain stored field.
 */
using System;
using System.Collections.Generic;

namespace Map.AddIn.AWS.Models
{
    public class Point : IPoint
    {
        private double x;
        private double y;
        private double z;
        /// <summary>
        /// Never initialised, so IsTransient is false until a caller sets it.
        /// </summary>
        bool isTransient;

        /// <summary>
        /// Only the two plane coordinates are taken; Z is set to 0 here and can be changed
        /// afterwards through its setter.
        /// </summary>
        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
            this.z = 0;
        }

        #region IPoint Members

        /// <summary>
        /// The setter only stores the value; it raises no event, so code watching this point is not
        /// told about the change.
        /// </summary>
        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        #endregion

        #region IGeometry Members

        public event EventHandler<GeometryEventArgs> ThemeChanged;

        public IList<IGeometry> Geometries
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IDataItem Data
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IFeature GeometryFeature
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IFeature ThemeFeature
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public GeometryType Type
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsSelected
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool UseTheme
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IBox BoundingBox
        {
            get { throw new NotImplementedException(); }
        }

        public Guid ID
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void ClearTheme()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IGeometry Members

        /// <summary>
        /// Unlike X and Y, Z is not a constructor argument; it reads 0 unless something sets it.
        /// </summary>
        public double Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }

        public bool Visible
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool HasFeature
        {
            get 
            {
                throw new NotImplementedException();
            }
        }

        public event EventHandler<GeometryEventArgs> DataChanged;

        public void UpdateData()
        {
            throw new NotImplementedException();
        }

        public ILayer Layer
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// A plain flag with no side effects; setting it changes nothing else on the point.
        /// </summary>
        public bool IsTransient
        {
            get
            {
                return isTransient;
            }
            set
            {
                isTransient = value;
            }
        }

        public string GetGML(GMLversion version, double tolerance)
        {
            throw new NotImplementedException();
        }

        public string NativeID
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IDataItem GetData()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
