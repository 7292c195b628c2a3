/*
 * Declares the contract layer of a System.AddIn pipeline between a map host and its add-ins. Every
 * interface derives from IContract, and the two marked [AddInContract], IAddInContract and
 * ITransformationProviderContract, are the ones an add-in implements; each gets an IHostContract
 * through Initialize. Everything else is reached from the host and crosses the boundary only as
 * further contracts, IListContract<T> lists, primitives, strings, Guid or the Map.Contracts enums.
 * Events are modelled as ...EventAdd/...EventRemove method pairs taking a handler contract, whose
 * single Handler method receives an args contract.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace Map.Contracts
{
	/// <summary>
	/// Add-in entry point. Initialize hands over the host contract used for later calls, and GetUI
	/// returns the user interface as an INativeHandleContract so a window handle can cross the
	/// isolation boundary. Dispose is an ordinary contract method, not IDisposable.
	/// </summary>
	[AddInContract]
	public interface IAddInContract : IContract
	{
		void Initialize(IHostContract host);
		INativeHandleContract GetUI();
		void Dispose();
	}
	/// <summary>
	/// Text or tag annotation placed at Origin with a Rotation, its kind chosen by AnnotationType.
	/// IGeometryContract declares no events, so this and every other concrete geometry contract
	/// repeats its own ThemeChanged and DataChanged subscription pairs.
	/// </summary>
	public interface IAnnotationContract : IGeometryContract
	{
		string Name { get; set; }
		string Content { get; set; }
		double Rotation { get; set; }
		IPointContract Origin { get; set; }
		AnnotationContractType AnnotationType { get; set; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// Get-only rectangle given by a Low/High corner pair and a separate PixelLow/PixelHigh pair.
	/// It is returned by IGeometryContract.BoundingBox and by the host's GetExtent and
	/// GetExtentFromFence.
	/// </summary>
	public interface IBoxContract : IContract
	{
		IPointContract Low { get; }
		IPointContract High { get; }
		IPointContract PixelHigh { get; }
		IPointContract PixelLow { get; }
	}
	/// <summary>
	/// Argument of the event a model exposes through CoordinateSystemChangedEventAdd and
	/// CoordinateSystemChangedEventRemove.
	/// </summary>
	public interface ICoordinateSystemChangedEventArgs : IContract
	{
		ICoordinateSystemContract CoordinateSystem { get; }
	}
	public interface ICoordinateSystemChangedEventHandler : IContract
	{
		void Handler(ICoordinateSystemChangedEventArgs args);
	}
	/// <summary>
	/// Coordinate system described by settable Name, EPSG and Description strings. It appears in
	/// CoordinateSystems lists, as a model's CurrentCoordinateSystem, and as GetTransformation's
	/// input and output.
	/// </summary>
	public interface ICoordinateSystemContract : IContract
	{
		string Name { get; set; }
		string EPSG { get; set; }
		string Description { get; set; }

	}
	/// <summary>
	/// Curve geometry. Points has only a getter, so the list object cannot be replaced through this
	/// contract.
	/// </summary>
	public interface ICurveContract : IGeometryContract
	{
		IListContract<IPointContract> Points { get; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// Node of a data tree. Data holds child items of this same contract type, so items nest to any
	/// depth, and DataType classifies each node.
	/// </summary>
	public interface IDataItemContract : IContract
	{
		string Name { get; set; }
		string Content { get; set; }
		bool ReadOnly { get; set; }
		bool Visible { get; set; }
		DataItemType DataType { get; set; }
		IListContract<IDataItemContract> Data { get; set; }


	}
	public interface IDataLocatedEventArgs : IContract
	{
		IDataItemContract Data { get; }
	}
	public interface IDataLocatedEventHandler : IContract
	{
		void Handler(IDataLocatedEventArgs args);
	}
	/// <summary>
	/// Symbology applied to a geometry as its GeometryFeature or ThemeFeature. Colors, stroke style
	/// and rotation are strings, while sizes, offsets and angles are doubles. Data has no setter,
	/// so items are added with AddData.
	/// </summary>
	public interface IFeatureContract : IContract
	{
		string Name { get; set; }
		string Description { get; set; }
		string FillColor { get; set; }
		string StrokeColor { get; set; }
		double Transparency { get; set; }
		double Priority { get; set; }
		string StrokeStyle { get; set; }
		int StrokeWeight { get; set; }
		FillModeEnum FillMode { get; set; }
		PatternModeEnum PatternMode { get; set; }
		string CellName { get; set; }
		double CellScale { get; set; }
		string Content { get; set; }
		string Font { get; set; }
		string Style { get; set; }
		double Height { get; set; }
		double Width { get; set; }
		string Rotation { get; set; }
		string Justification { get; set; }
		double OffsetX { get; set; }
		double OffsetY { get; set; }
		double Spacing { get; set; }
		double Spacing2 { get; set; }
		double Angle { get; set; }
		double Angle2 { get; set; }
		bool ByLevelStrokeColor { get; set; }
		bool ByLevelStrokeStyle { get; set; }
		bool ByLevelStrokeWeight { get; set; }
		IListContract<IDataItemContract> Data { get; }
		void AddData(IDataItemContract dataItem);
		bool GetContentFromData { get; set; }
	}
	/// <summary>
	/// Common base of all geometry contracts. A geometry can hold child Geometries, carries a data
	/// item and two feature slots, and belongs to a Layer. It is identified by a Guid ID plus a
	/// string NativeID and reports its kind through Type. BoundingBox, Type and HasFeature are
	/// get-only.
	/// </summary>
	public interface IGeometryContract : IContract
	{
		IListContract<IGeometryContract> Geometries { get; set; }
		IDataItemContract Data { get; set; }
		IFeatureContract GeometryFeature { get; set; }
		IFeatureContract ThemeFeature { get; set; }
		void ClearTheme();
		void UpdateData();
		GeometryType Type { get; }
		bool IsSelected { get; set; }
		bool UseTheme { get; set; }
		IBoxContract BoundingBox { get; }
		Guid ID { get; set; }
		bool Visible { get; set; }
		bool HasFeature { get; }
		ILayerContract Layer { get; set; }
		bool IsTransient { get; set; }
		string GetGML(GMLversion version, double tolerance);
		IDataItemContract GetData();
		string NativeID { get; set; }
	}
	public interface IGeometryEventArgs : IContract
	{
		IGeometryContract Geometry { get; }
	}
	public interface IGeometryEventHandler : IContract
	{
		void Handler(IGeometryEventArgs args);
	}
	/// <summary>
	/// Host services for an add-in: event subscriptions, FileName, named string variables through
	/// ReadVariable/WriteVariable, messages, coordinate systems and transformations, and extents
	/// and zooming. It also places lines, polygons and points with a given feature, and manages
	/// models and the factories for rasters and features.
	/// </summary>
	public interface IHostContract : IContract
	{
		void GeometryPlacedEventAdd(IGeometryEventHandler handler);
		void GeometryPlacedEventRemove(IGeometryEventHandler handler);
		void ModelAddedEventAdd(IModelEventHandler handler);
		void ModelAddedEventRemove(IModelEventHandler handler);
		void ModelChangedEventAdd(IModelEventHandler handler);
		void ModelChangedEventRemove(IModelEventHandler handler);
		void FileChangedEventAdd(IModelEventHandler handler);
		void FileChangedEventRemove(IModelEventHandler handler);
		void AutoRefreshedEventAdd(IRefreshedEventHandler handler);
		void AutoRefreshedEventRemove(IRefreshedEventHandler handler);
		void RefreshedEventAdd(IRefreshedEventHandler handler);
		void RefreshedEventRemove(IRefreshedEventHandler handler);
		void GeometryLocatedEventAdd(IGeometryEventHandler handler);
		void GeometryLocatedEventRemove(IGeometryEventHandler handler);
		string FileName { get; }
		IListContract<ICoordinateSystemContract> CoordinateSystems { get; }
		void Refresh();
		string ReadVariable(string name);
		void WriteVariable(string name, string value);
		void WriteMessage(string title, string message, MessagePriorityContract priority);
		void StartLocate(DataItemType filter);
		IListContract<ITransformationContract> Transformations { get; }
		IBoxContract GetExtent();
		IBoxContract GetExtentFromFence();
		IListContract<IScaleContract> Scales { get; }
		IListContract<IDataItemContract> GetResourceList(IDataItemContract resourceType);
		bool AutoRefresh { get; set; }
		/// <summary>
		/// Three zoom forms: a point with an extent value and a marker flag, the rectangle between
		/// two corner points, or a geometry.
		/// </summary>
		void Zoom(IPointContract point, double extent, bool showMarker);
		void Zoom(IPointContract low, IPointContract high);
		void Zoom(IGeometryContract geometry);
		string GetColor(string color);
		void ConfigureCoordinateSystems();
		void ReadCoordinateSystems();
		void PlaceLine(IFeatureContract feature);
		void PlacePolygon(IFeatureContract feature);
		void PlacePoint(IFeatureContract feature);
		/// <summary>
		/// Models are created and deleted by name; ActiveModel can be read or set, and Models lists
		/// them all.
		/// </summary>
		IModelContract CreateModel(string name);
		void DeleteModel(string name);
		IModelContract ActiveModel { get; set; }
		IListContract<IModelContract> Models { get; }
		IRasterContract CreateRaster();
		IFeatureContract CreateFeature();
		/// <summary>
		/// Builds a feature in one call. The parameter order differs from IFeatureContract's
		/// property order: patternMode, spacing2, angle and angle2 come after the three byLevel
		/// flags. There is no parameter for GetContentFromData, so positional callers must follow
		/// this list exactly.
		/// </summary>
		IFeatureContract CreateFeature(string name,
									   string description,
									   string fillColor,
									   string strokeColor,
									   double transparency,
									   double priority,
									   string strokeStyle,
									   int strokeWeight,
									   FillModeEnum fillMode,
									   string cellName,
									   double cellScale,
									   string content,
									   string font,
									   string style,
									   double height,
									   double width,
									   string rotation,
									   string justification,
									   double offsetX,
									   double offsetY,
									   double spacing,
									   Boolean byLevelStrokeColor,
									   Boolean byLevelStrokeStyle,
									   Boolean byLevelStrokeWeight,
									   PatternModeEnum patternMode,
									   double spacing2,
									   double angle,
									   double angle2);
	}
	public interface ILayerContract : IContract
	{
		string Name { get; set; }
		string Color { get; set; }
		double Priority { get; set; }
		double Transparency { get; set; }
	}
	/// <summary>
	/// Line geometry whose point list can be read but not replaced.
	/// </summary>
	public interface ILineContract : IGeometryContract
	{
		IListContract<IPointContract> Points { get; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// A model in the host that manages geometries, rasters, references to other files' models,
	/// selection and highlight, a scale and a coordinate system. It also offers the spatial
	/// operations Flood, Scan, buffer creation and operation-based selection. Its events cover
	/// geometry add, modify and remove, errors, scan progress, scale, coordinate system and
	/// annotation-scale changes.
	/// </summary>
	public interface IModelContract : IContract
	{
		string Name { get; }
		string FileName { get; }
		ICoordinateSystemContract CurrentCoordinateSystem { get; set; }
		IListContract<IRasterContract> Rasters { get; }
		double Scale { get; set; }
		void AddRaster(IRasterContract raster);
		void AddRaster(IRasterContract raster, Boolean clip, Boolean inherit);
		void AddReference(string fileName, string modelName, string description);
		void RemoveReference(string name);
		void RemoveRaster(IRasterContract raster);
		void AddGeometry(IGeometryContract geometry);
		void RemoveGeometry(IGeometryContract geometry);
		void Highlight(IGeometryContract geometry);
		void ClearHighLight();
		void PlaceGeometryCollection(string name, IListContract<IGeometryContract> geometries);
		void SelectGeometry(IGeometryContract geometry);
		void UnselectAllGeometries();
		IListContract<IGeometryContract> GetSelectedElements();
		IListContract<IGeometryContract> GetElementsByFence();
		IShapeContract Flood(IPointContract point, IFeatureContract feature);
		/// <summary>
		/// Filters by a list of GeometryType values; the second overload also takes a list of
		/// features as levels.
		/// </summary>
		IListContract<IGeometryContract> Scan(IListContract<GeometryType> scanCriteria);
		IListContract<IGeometryContract> Scan(IListContract<GeometryType> scanCriteria, IListContract<IFeatureContract> levels);
		/// <summary>
		/// Level names are passed as strings, and the GeometryOperation value picks the spatial
		/// relation, such as Intersects or Within.
		/// </summary>
		void SelectedElementsByGeometryOperation(string SelectLevel, string resultLevel, GeometryOperation geometryOperation);
		void CreateBuffer(double distance, EndCapStyle endCapStyle, Boolean single);
		/// <summary>
		/// Takes CreateBuffer's distance, end cap and single arguments together with the level
		/// names and operation of SelectedElementsByGeometryOperation in one call.
		/// </summary>
		void CreateBufferAndSelect(double distance, EndCapStyle endCapStyle, Boolean single, string selectLevel, string resultLevel, GeometryOperation geometryOperation);
		Boolean UseAnnotationScale { get; set; }
		void UseAnnotationScaleChangedEventAdd(IModelEventHandler handler);
		void UseAnnotationScaleChangedEventRemove(IModelEventHandler handler);
		void CoordinateSystemChangedEventAdd(ICoordinateSystemChangedEventHandler handler);
		void CoordinateSystemChangedEventRemove(ICoordinateSystemChangedEventHandler handler);
		void GeometryAddedEventAdd(IGeometryEventHandler handler);
		void GeometryAddedEventRemove(IGeometryEventHandler handler);
		void GeometryModifiedEventAdd(IGeometryEventHandler handler);
		void GeometryModifiedEventRemove(IGeometryEventHandler handler);
		void GeometryRemovedEventAdd(IGeometryEventHandler handler);
		void GeometryRemovedEventRemove(IGeometryEventHandler handler);
		void ErrorEventAdd(IModelErrorEventHandler handler);
		void ErrorEventRemove(IModelErrorEventHandler handler);
		void ScanStepEventAdd(IScanStepEventHandler handler);
		void ScanStepEventRemove(IScanStepEventHandler handler);
		void ScaleEventAdd(IModelEventHandler handler);
		void ScaleEventRemove(IModelEventHandler handler);
	}
	/// <summary>
	/// Error report from a model: the geometry involved, a message and a MessagePriorityContract
	/// value.
	/// </summary>
	public interface IModelErrorEventArgs : IContract
	{
		IGeometryContract Geometry { get; }
		string Message { get; }
		MessagePriorityContract Priority { get; }
	}
	public interface IModelErrorEventHandler : IContract
	{
		void Handler(IModelErrorEventArgs args);
	}
	public interface IModelEventArgs : IContract
	{
		IModelContract Model { get; }
	}
	public interface IModelEventHandler : IContract
	{
		void Handler(IModelEventArgs args);
	}
	public interface IMultiLineContract : IGeometryContract
	{
		IListContract<ILineContract> Lines { get; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// Multi-polygon whose parts are IPolygonContract items, each of which lists its own shapes.
	/// </summary>
	public interface IMultiPolygonContract : IGeometryContract
	{
		IListContract<IPolygonContract> Polygons { get; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// Point with X, Y and Z. As a full IGeometryContract, a point can carry its own data, features
	/// and events, and it is also the type used for corners and origins elsewhere.
	/// </summary>
	public interface IPointContract : IGeometryContract
	{
		double X { get; set; }
		double Y { get; set; }
		double Z { get; set; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// Polygon made of IShapeContract items, each reporting its own Area and IsOuterBoundary; the
	/// polygon exposes an Area of its own as well.
	/// </summary>
	public interface IPolygonContract : IGeometryContract
	{
		IListContract<IShapeContract> Shapes { get; }
		double Area { get; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// Raster referenced by File and positioned by Origin, Width, Height and Rotation. It is
	/// attached to a model through AddRaster.
	/// </summary>
	public interface IRasterContract : IContract
	{
		string File { get; set; }
		string Description { get; set; }
		Boolean IsReadOnly { get; set; }
		double Height { get; set; }
		double Width { get; set; }
		IPointContract Origin { get; set; }
		double Rotation { get; set; }
		void SaveAs(string name);
		double Affinity { get; set; }
	}
	public interface IRefreshedEventArgs : IContract
	{
		IHostContract Host { get; }
	}
	/// <summary>
	/// Handler for the host's Refreshed and AutoRefreshed events; its args give back the host
	/// itself.
	/// </summary>
	public interface IRefreshedEventHandler : IContract
	{
		void Handler(IRefreshedEventArgs args);
	}
	public interface IScaleContract : IContract
	{
		string Name { get; set; }
		double Value { get; set; }
	}
	/// <summary>
	/// Scan progress raised through a model's ScanStepEventAdd, given as a Percent double.
	/// </summary>
	public interface IScanStepEventArgs : IContract
	{
		double Percent { get; }
	}
	public interface IScanStepEventHandler : IContract
	{
		void Handler(IScanStepEventArgs args);
	}
	public interface IShapeContract : IGeometryContract
	{
		Boolean IsOuterBoundary { get; }
		double Area { get; }
		IListContract<IPointContract> Points { get; }
		void ThemeChangedEventAdd(IGeometryEventHandler handler);
		void ThemeChangedEventRemove(IGeometryEventHandler handler);
		void DataChangedEventAdd(IGeometryEventHandler handler);
		void DataChangedEventRemove(IGeometryEventHandler handler);
	}
	/// <summary>
	/// Transformation between a map and a feature coordinate system, obtained from its Provider.
	/// Points are passed by ref, so a call may hand the caller back a different IPointContract
	/// object rather than only changing X, Y and Z. The four-argument overloads add map and feature
	/// height strings.
	/// </summary>
	public interface ITransformationContract : IContract
	{
		ITransformationProviderContract Provider { get; }
		ICoordinateSystemContract MapCoordinateSystem { get; }
		ICoordinateSystemContract FeatureCoordinateSystem { get; }
		void MapToFeature(ref IPointContract point);
		void FeatureToMap(ref IPointContract point);
		void MapToFeature(ref IPointContract point,string mapHeight,string featureHeight);
		void FeatureToMap(ref IPointContract point, string mapHeight, string featureHeight);
	}
	/// <summary>
	/// Second add-in entry point. Initialize receives the host, CoordinateSystems lists the systems
	/// the provider offers, and GetTransformation builds a transformation for an input and output
	/// pair.
	/// </summary>
	[AddInContract]
	public interface ITransformationProviderContract : IContract
	{
		void Initialize(IHostContract host);
		IListContract<ICoordinateSystemContract> CoordinateSystems { get; }
		ITransformationContract GetTransformation(ICoordinateSystemContract input, ICoordinateSystemContract output);
		void Dispose();
	}
}
