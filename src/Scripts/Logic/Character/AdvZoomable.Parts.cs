namespace Obmelia
{
    public partial class AdvZoomable
    {
        // Back to the widest view the zoom allows
        public void ZoomOut()
        {
            if (_proCamera2D == null)
                return;

            _zoomAmount = _initialCamSize + _maxZoomOutAmount;
            _prevZoomAmount = _zoomAmount;
            _zoomVelocity = 0;
            _proCamera2D.CameraTargetFrameSize = _zoomAmount;
        }
    }
}
