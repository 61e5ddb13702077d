using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

/// <summary>
/// Adorner for the drag cue.  This class renders a visual 'cue' during drag-drop to
/// indicate that dragging is currently taking place.  This class derives from the 
/// Adorner base class which allows it to add flexibile visual elements to widgets.
/// </summary>
public sealed class DragAdorner : Adorner
{
    #region FIELDS
    /// <summary>
    /// The single visual child; the template renders the dragged data at 0.7 opacity.
    /// </summary>
    private ContentPresenter _contentPresenter;
    /// <summary>
    /// Offsets that GetDesiredTransform adds on top of the adorned element's position; nothing in
    /// these members changes them from zero.
    /// </summary>
    private double _leftOffset;
    private double _topOffset;
    private AdornerLayer _adornerLayer;
    #endregion

    #region CTOR
    public DragAdorner(object dragDropData,
        DataTemplate dragDropTemplate, UIElement adornedElement, AdornerLayer adornerLayer)
        : base(adornedElement)
    {
        // The constructor adds itself to the layer, so creating a DragAdorner already shows it.
        this._adornerLayer = adornerLayer;
        this._contentPresenter = new ContentPresenter();
        this._contentPresenter.Content = dragDropData;
        this._contentPresenter.ContentTemplate = dragDropTemplate;
        // This makes the drag cue partially transparent so that it is clear to
        // the user that the drop has not taken place yet.
        this._contentPresenter.Opacity = 0.7;

        // Add the drag cue to the adorner layer
        this._adornerLayer.Add(this);
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Measing logic for the drag cue
    /// </summary>
    protected override Size MeasureOverride(Size constraint)
    {
        this._contentPresenter.Measure(constraint);
        
        return this._contentPresenter.DesiredSize;
    }

    /// <summary>
    /// Layout logic for the drag cue
    /// </summary>
    protected override Size ArrangeOverride(Size fnalSize)
    {
        this._contentPresenter.Arrange(new Rect(fnalSize));

        return fnalSize;
    }

    protected override Visual GetVisualChild(int index)
    {
        // The index is ignored because there is exactly one child, matching VisualChildrenCount.
        return this._contentPresenter;
    }
    #endregion

    #region PROTECTED
    protected override int VisualChildrenCount
    {
        get { return 1; }
    }
    #endregion

    #region OVERRIDES
    /// <summary>
    /// Adds the drag cue's offset to the transform of the adorned element.
    /// </summary>
    public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
    {
        GeneralTransformGroup result = new GeneralTransformGroup();
        // The base transform comes first and the offset translation is applied after it, so the
        // cue moves relative to the adorned element.
        result.Children.Add(base.GetDesiredTransform(transform));
        result.Children.Add(new TranslateTransform(this._leftOffset, this._topOffset));

        return result;
    }
    #endregion
}
