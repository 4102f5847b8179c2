/// <summary>
/// Declares the SVG parsing and painting options: color kinds, exception kinds, fill rules,
/// gradient units, node names, paint methods, spread methods, and stroke caps and joins. Several of
/// these enums use ushort storage. Several also reserve 0 for Unknown, which is the value of a
/// field that has not been set.
/// </summary>
public enum SVGColorType : ushort{
	Unknown = 0,
	RGB = 1,
	Current = 2,
	None = 3
}

public enum SVGExceptionType{
	WrongType,
	InvalidValue,
	MatrixNotInvertable
}

public enum SVGFillRule : ushort{
	NoneZero = 0,
	EvenOdd = 1
}

public enum SVGGradientUnit : ushort{
	UserSpaceOnUse = 0,
	ObjectBoundingBox = 1
}

public enum SVGNodeName{
	Rect,
	Line,
	Circle,
	Ellipse,
	PolyLine,
	Polygon,
	Path,
	SVG,
	G,
	LinearGradient,
	RadialGradient,
	Defs,
	Title,
	Desc,
	Stop
}

public enum SVGPaintMethod{
	SolidGradientFill,
	LinearGradientFill,
	RadialGradientFill,
	PathDraw,
	NoDraw
}

public enum SVGSpreadMethod : ushort{
	Unknown = 0,
	Pad = 1,
	Reflect = 2,
	Repeat = 3
}

public enum SVGStrokeLineCapMethod{
	Unknown,
	Butt,
	Round,
	Square
}

public enum SVGStrokeLineJoinMethod{
	Unknown,
	Miter,
	Round,
	Bevel
}
