// Stand-in for the Spine runtime's AtlasPage (named by Spine.TextureLoader in src/Spine).
namespace Spine {
	public class AtlasPage {
	}
}
