// Stand-in for the asset-store plug-ins that VideoImageLoop names in its usings (video export,
// tweening, live video preview): nothing of them is called, so their namespaces stand empty.
namespace VideoExport { }
namespace DG.Tweening { }
namespace DWP.LiveVideoPreview { }
