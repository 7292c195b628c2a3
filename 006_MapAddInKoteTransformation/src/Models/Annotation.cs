namespace Map.AddIn.KoteTransformation.Models
{
    /// <summary>
    /// A text the add-in places: the transformed height label on the new level.
    /// </summary>
    public class Annotation : Geometry, IAnnotation
    {
        public string Name { get; set; }
        public string Content { get; set; }
        public double Rotation { get; set; }
        public IPoint Origin { get; set; }
        public AnnotationContractType AnnotationType { get; set; } = AnnotationContractType.Text;

        public override GeometryType Type
        {
            get { return GeometryType.Annotation; }
        }
    }
}
