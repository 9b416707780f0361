// Stand-in for JsonFx (a JSON library for Unity that NuGet does not serve): the controller names the namespace
// JsonFx.Json and calls nothing of it, so the namespace stands here empty.
namespace JsonFx.Json
{
}
