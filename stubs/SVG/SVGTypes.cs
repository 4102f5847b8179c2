// Stand-in for the SVG loader library (not the library itself): types its interfaces in src/ name;
// nothing calls them, so they are declarations only.
public class SVGGraphicsPath { }
public class SVGTransformList { }
public interface ISVGPathDraw { }
