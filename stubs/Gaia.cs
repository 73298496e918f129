// Stand-in for the Gaia terrain asset: the types that src/Gaia names, empty.
namespace Gaia
{
    public class Spawner { }

    public class SpawnInfo { }

    public class SpawnInstance { }

    public class ResourceProtoDNA { }
}
