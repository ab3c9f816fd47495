/*
 * Holds a chart's projection settings: a projection type, two projection scales limited to the
 * range 0 through 3, and two rotation angles. Each setter stores its value and calls
 * NotifyOnAnyPropertyChange. The type and scale setters do this only when the value actually
 * changes. The rotation limits are computed from the current type and scales, and the clamp
 * helpers apply them. The nested Converter drives how the item appears in a property grid, how it
 * is written by the designer as an InstanceDescriptor, and how the text "(Default)" is read back
 * as a default instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;
using System.Xml.Serialization;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Windows.Globalization;

namespace DataDynamics.SharpGraph.Windows
{
    /// <summary>
    /// Item of a chart representing projection.
    /// </summary>
    [TypeConverter(typeof(Converter))]
    public sealed class Projection : Item
    {
        ///<summary>Minimum value the <see cref="ProjectionDX"/> and <see cref="ProjectionDY"/> properties can be set to.</summary>
        private const float MinProjectionScale = 0f;
        ///<summary>Maximum value the <see cref="ProjectionDX"/> and <see cref="ProjectionDY"/> properties can be set to.</summary>
        private const float MaxProjectionScale = 3f;

        /// <summary>
        /// Backing fields for the validated properties; the constructors assign through the
        /// properties, so the range and enum checks also apply to initial values.
        /// </summary>
        private ProjectionType _projectionType;
        private float _projectionDX;
        private float _projectionDY;

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            object clone = base.Clone();
            return clone;
        }

        /// <summary>
        /// Gets or sets whether the item needs to be redrawn; marking it dirty also marks its parents.
        /// </summary>
        protected override bool IsDirty
        {
            // The getter reports true regardless of the value passed to the setter.
            get { return true; }
            set
            {
                // Only marking the item dirty is propagated; clearing it leaves the parents
                // untouched.
                if (value)
                {
                    // Parents are flagged before the base state is updated, so each enclosing item
                    // is also redrawn when this projection changes.
                    foreach (IGraphItem parent in Parents)
                    {
                        parent.IsDirty = true;
                    }
                }
                base.IsDirty = value;
            }
        }

        ///<summary>Create new instance of <see cref="Projection"/></summary>
        public Projection()
            : this(ProjectionType.Identical, 0.1f, 0.1f)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Projection"/> class.
        /// </summary>
        /// <param name="projectionType"><see cref="ProjectionType"/> you want to use.</param>
        /// <param name="projectionDX"> <see cref="ProjectionDX"/> default value.</param>
        /// <param name="projectionDY"> <see cref="ProjectionDY"/> default value.</param>
        public Projection(ProjectionType projectionType, float projectionDX, float projectionDY)
            : this(projectionType, projectionDX, projectionDY, 0f, 0f)
        {
        }

        ///<summary>Initializes a new instance of the <see cref="Projection"/> class.</summary>
        public Projection(ProjectionType projectionType, float projectionDX, float projectionDY, float horizontalRotation, float verticalRotation)
        {
            // Assignments go through the property setters, so an out-of-range scale or undefined
            // enum throws here. The parameterless chain yields Identical, 0.1, 0.1, 0, 0.
            ProjectionType = projectionType;
            ProjectionDX = projectionDX;
            ProjectionDY = projectionDY;
            HorizontalRotation = horizontalRotation;
            VerticalRotation = verticalRotation;
        }

        ///<summary>See <see cref="ProjectionType"/> property for details.</summary> 
        [DefaultValue(typeof(ProjectionType), "Identical")]
        [RefreshProperties(RefreshProperties.All)]
        [XmlAttribute("Type")]
        public ProjectionType ProjectionType
        {
            get { return _projectionType; }
            set
            {
                // Enum.IsDefined rejects values cast from arbitrary integers; the throw happens
                // before the field is touched, so the old type is kept.
                if (!Enum.IsDefined(typeof(ProjectionType), value))
                    throw new InvalidEnumArgumentException("ProjectionType", (int)value, typeof(ProjectionType));
                // Skipping equal values avoids a change notification when the same type is
                // assigned again.
                if (_projectionType != value)
                {
                    _projectionType = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        ///<summary> See <see cref="ProjectionDX"/> property for details.</summary>
        [XmlAttribute("DX")]
        [DefaultValue(0.1f)]
        [RefreshProperties(RefreshProperties.All)]
        public float ProjectionDX
        {
            get { return _projectionDX; }
            set
            {
                // Both bounds are inclusive, so 0 and 3 are accepted and 3.01 throws. The message
                // is built from a resource format with the value, the property name and both
                // limits.
                if (value < MinProjectionScale || value > MaxProjectionScale)
                    throw new ArgumentException(StringResourceLoader.GetFormattedString("Exception_Argument_InvalidRange",
                        new object[] { value, "ProjectionDX", MinProjectionScale, MaxProjectionScale }), "ProjectionDX");
                // No notification is raised when the same scale is reassigned.
                if (_projectionDX != value)
                {
                    _projectionDX = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        ///<summary> See <see cref="ProjectionDY"/> property for details.</summary>
        [XmlAttribute("DY")]
        [DefaultValue(0.1f)]
        [RefreshProperties(RefreshProperties.All)]
        public float ProjectionDY
        {
            get { return _projectionDY; }
            set
            {
                // Same inclusive 0 to 3 rule as ProjectionDX, reported under the ProjectionDY
                // name.
                if (value < MinProjectionScale || value > MaxProjectionScale)
                    throw new ArgumentException(StringResourceLoader.GetFormattedString("Exception_Argument_InvalidRange",
                        new object[] { value, "ProjectionDY", MinProjectionScale, MaxProjectionScale }), "ProjectionDY");
                if (_projectionDY != value)
                {
                    _projectionDY = value;
                    NotifyOnAnyPropertyChange(value);
                }
            }
        }

        /// <summary>
        /// Rotation has no range check in its setter; callers limit it through
        /// ClampHorizontalRotation.
        /// </summary>
        private float _horizontalRotation = 0f;

        ///<summary> See <see cref="HorizontalRotation"/> property for details.</summary>
        [DefaultValue(0f)]
        [RefreshProperties(RefreshProperties.All)]
        public float HorizontalRotation
        {
            get { return _horizontalRotation; }
            set
            {
                // Unlike the scale setters, this notifies even when the new angle equals the old
                // one.
                _horizontalRotation = value;
                NotifyOnAnyPropertyChange(value);
            }
        }

        private float _verticalRotation = 0f;

        ///<summary> See <see cref="VerticalRotation"/> property for details.</summary>
        [DefaultValue(0f)]
        [RefreshProperties(RefreshProperties.All)]
        public float VerticalRotation
        {
            get { return _verticalRotation; }
            set
            {
                // Stored as given and always notified; ClampVerticalRotation supplies the allowed
                // range.
                _verticalRotation = value;
                NotifyOnAnyPropertyChange(value);
            }
        }

        private float MinVerticalRotation
        {
            get
            {
                // For Orthogonal, the lower bound moves below -90 by the angle whose tangent is
                // DY, converted to degrees. For DY = 0.1, atan gives about 5.71°, so the minimum
                // is about -95.71. For DY = 1, it is -135.
                if (ProjectionType == ProjectionType.Orthogonal)
                    return -90f - (float)(Math.Atan(ProjectionDY) / Math.PI * 180d);
                return -90f;
            }
        }

        private float MaxVerticalRotation
        {
            // The span is always 180 degrees. DY = 0.1 gives about -95.71 to 84.29, and other
            // types give -90 to 90.
            get { return MinVerticalRotation + 180; }
        }

        private float MinHorizontalRotation
        {
            get
            {
                // Same derivation as the vertical bound, using DX. DX = 1 gives -135 to 45.
                if (ProjectionType == ProjectionType.Orthogonal)
                    return -90f - (float)(Math.Atan(ProjectionDX) / Math.PI * 180d);
                return -90f;
            }
        }

        private float MaxHorizontalRotation
        {
            get { return MinHorizontalRotation + 180; }
        }

        /// <summary>
        /// The angles are in radians, as Math.Sin and Math.Cos require. With alpha = 0 and beta = 0
        /// the expression is 1, so the result is true. A result of exactly zero also counts as
        /// facing.
        /// </summary>
        internal static bool IsFacingViewer(double alpha, double beta, double dx, double dy)
        {
            return -dx * Math.Sin(beta) - dy * Math.Sin(alpha) * Math.Cos(beta) + Math.Cos(alpha) * Math.Cos(beta) >= 0;
        }

        internal float ClampHorizontalRotation(float angle)
        {
            // The limits are recomputed on each call from the current type and scales. For a
            // non-Orthogonal projection, 100 becomes Min(100, 90) = 90, and -120 becomes Max(-120,
            // -90) = -90.
            return Math.Max(Math.Min(angle, MaxHorizontalRotation), MinHorizontalRotation);
        }

        internal float ClampVerticalRotation(float angle)
        {
            // This has the same min-then-max order as the horizontal clamp. With Orthogonal and DY
            // = 1, an angle of 60 clamps to 45.
            return Math.Max(Math.Min(angle, MaxVerticalRotation), MinVerticalRotation);
        }

        /// <summary>
        /// Check if objects are equal.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two projections are equal when all five settings match. Anything that is not a
            // Projection falls back to the base comparison.
            if (obj is Projection)
            {
                Projection other = (Projection)obj;
                return
                    ProjectionType.Equals(other.ProjectionType) &&
                    ProjectionDX.Equals(other.ProjectionDX) &&
                    ProjectionDY.Equals(other.ProjectionDY) &&
                    VerticalRotation.Equals(other.VerticalRotation) &&
                    HorizontalRotation.Equals(other.HorizontalRotation);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash comes from the base implementation and does not use the five compared
            // settings.
            return base.GetHashCode();
        }

        #region Converter

        /// <summary>
        /// Parent type converter for <see cref="Projection"/>
        /// </summary>
        public class Converter : TxExpandableObjectConverter
        {
            #region GetProperties

            /// <summary>
            /// Gets available properties.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="value"></param>
            /// <param name="attributes"></param>
            /// <returns></returns>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // The descriptors come from the base converter and are then filtered and reordered
                // for this item.
                PropertyDescriptorCollection descriptors = base.GetProperties(context, value, attributes);

                // The value is cast directly, so the converter expects a Projection instance. With
                // the Identical type, the scales and rotations are hidden from the grid.
                if (((Projection)value).ProjectionType == ProjectionType.Identical)
                    descriptors = InstanceCloner.FilterPropertyDescriptors(descriptors, new string[] {
                        "ProjectionDX",
                        "ProjectionDY",
                        "HorizontalRotation",
                        "VerticalRotation"
                    });

                // The properties are listed in a fixed order, with the type first, so the grid
                // shows it above the settings that depend on it.
                return descriptors.Sort(new string[] {
                    "ProjectionType",
                    "ProjectionDX",
                    "ProjectionDY",
                    "HorizontalRotation",
                    "VerticalRotation" });
            }

            #endregion

            #region CanConvertTo

            /// <summary>
            /// Tests if we can convert.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Advertising InstanceDescriptor lets the designer serialize the item as a
                // constructor call.
                if (destinationType == typeof(InstanceDescriptor))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }

            #endregion

            #region ConvertTo

            /// <summary>
            /// Converts object to the specific type.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // A null target type is rejected before any conversion is attempted.
                if (destinationType == null)
                    throw new ArgumentNullException("destinationType");

                if (destinationType == typeof(string) && value is Projection)
                {
                    // Returning an empty string leaves the expandable grid row without a summary
                    // text.
                    return String.Empty;
                }
                if (destinationType == typeof(InstanceDescriptor) && value is Projection)
                {
                    // When no descriptor can be built, control falls through to the base
                    // conversion instead of returning null.
                    InstanceDescriptor desc = InstanceCloner.CreateInstanceDescriptor(value);
                    if (desc != null) return desc;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            #endregion

            #region CanConvertFrom

            /// <summary>
            /// Overrides <see cref="System.ComponentModel.TypeConverter.CanConvertFrom(ITypeDescriptorContext,Type)"/>
            /// </summary>
            /// <param name="context"></param>
            /// <param name="sourceType"></param>
            /// <returns></returns>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Accepting strings lets the grid pass typed text to ConvertFrom.
                if (sourceType == typeof(string))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }

            #endregion

            #region ConvertFrom

            /// <summary>
            /// Overrides <see cref="System.ComponentModel.TypeConverter.ConvertFrom(ITypeDescriptorContext,CultureInfo,object)"/>
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                string text = value as string;
                // The comparison is exact and case-sensitive; only "(Default)" produces a fresh
                // instance with the parameterless constructor's settings.
                if (text == "(Default)")
                    return new Projection();

                // Any other text or non-string value is handled by the base converter.
                return base.ConvertFrom(context, culture, value);
            }

            #endregion
        }
        #endregion
    }
}
