/// <summary>
/// Declares the SVG drawing contracts: drawables take a transform list before rendering, and path
/// segments expand bounds and render.
/// </summary>
public interface ISVGDrawable{
	void BeforeRender(SVGTransformList transformList);
	void Render();
}

public interface ISVGDrawableSeg{
	void Render(SVGGraphicsPath graphicsPath);
}

public interface ISVGPathSegment{
	void ExpandBounds(SVGGraphicsPath path);
	bool Render(SVGGraphicsPath path, ISVGPathDraw pathDraw);
}
