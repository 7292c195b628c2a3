/*
 * Geometry describing placed text, with freely settable name, content, rotation, origin and
 * annotation kind; Type always reports GeometryType.Annotation.
 */
using System;

namespace Map.Host.Bentley.Common
{
    public class Annotation : Geometry, IAnnotation
    {
        public string Name { get; set; }
        public string Content { get; set; }
        public double Rotation { get; set; }
        public IPoint Origin { get; set; }
        public AnnotationContractType AnnotationType { get; set; }

        public override GeometryType Type
        {
            get
            {
                return GeometryType.Annotation;
            }
        }
    }
}
