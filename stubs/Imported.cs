// Stand-ins for DOTween (DG.Tweening) and Master Audio (DarkTonic.MasterAudio): the scripts import
// them and use nothing. A namespace only exists in another assembly through a type, so each holds
// one internal marker.
namespace DG.Tweening
{
    internal static class Imported
    {
    }
}

namespace DarkTonic.MasterAudio
{
    internal static class Imported
    {
    }
}
