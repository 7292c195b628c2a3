/*
 * Holds a text annotation as a geometry: a name, the text content, a rotation and an origin point,
 * with the annotation kind starting as text. The Type override reports it as an annotation. Code
 * that scans geometries by type can therefore pick it out and cast it to IAnnotation to read its
 * origin and content. Rotation stays zero until it is set.
 */
using System;


namespace Map.AddIn.Arealer.Models
{
    public class Annotation : Geometry, IAnnotation
    {
        string name;
        string content;
        double rotation;
        IPoint origin;
        AnnotationContractType annotationType = AnnotationContractType.Text;

        public Annotation(string name, string content, IPoint origin)
        {
            this.name = name;
            this.content = content;
            this.origin = origin;
        }

        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        public string Content
        {
            get { return content; }
            set { this.content = value; }
        }

        public double Rotation
        {
            get { return rotation; }
            set { this.rotation = value; }
        }

        public IPoint Origin
        {
            get { return origin; }
            set { this.origin = value; }
        }

        public override GeometryType Type
        {
            get { return GeometryType.Annotation; }
        }
        public AnnotationContractType AnnotationType
        {
            get { return annotationType; }
            set { this.annotationType = value; }
        }
    }
}
