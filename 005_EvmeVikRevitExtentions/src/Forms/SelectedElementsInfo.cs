/*
 * Holds the state of one selected Revit element: its id, insertion point and host element, plus
 * optional facing direction, hand direction and rotation. Every value sits behind a read-write
 * property, so callers can fill or change any of them after construction.
 */
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.Extentions.Forms;

public class SelectedElementsInfo {
    private ElementId                     _id;
    private XYZ                           _insertionPoint;
    private Element                       _host;
    private XYZ                           _facingOrientation;
    private XYZ                           _handOrientation;
    private double                        _rotation;

    public XYZ HandOrientation {
        get => _handOrientation;
        set => _handOrientation= value;
    }

    public XYZ FacingOrientation {
        get => _facingOrientation;
        set => _facingOrientation= value;
    }

    public double Rotation {
        get => _rotation;
        set => _rotation = value;
    }


    public Element Host {
        get => _host;
        set => _host = value;
    }

    /// <summary>
    /// Leaves FacingOrientation and HandOrientation null and Rotation at 0, so code reading those
    /// must first check for null or set them.
    /// </summary>
    public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host) {
        _id             = id;
        _insertionPoint = insertionPoint;
        _host           = host;
    }

    /// <summary>
    /// Facing and handOrientation are both XYZ and sit on either side of rotation, so swapping them
    /// still compiles and silently stores the wrong directions.
    /// </summary>
    public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host, XYZ facing, double rotation, XYZ handOrientation)
    {
        _id = id;
        _insertionPoint = insertionPoint;
        _host = host;
        _facingOrientation = facing;
        _rotation = rotation;
        _handOrientation = handOrientation;
    }

    public XYZ InsertionPoint {
        get => _insertionPoint;
        set => _insertionPoint = value;
    }

    public ElementId Id {
        get => _id;
        set => _id = value;
    }
}
