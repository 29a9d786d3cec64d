// The type library namespace of XlateHelper (K28Helper), which the translator files import. The
// helper itself is SolviDex.XlateHelper; nothing else of this namespace is used.
namespace K28XlateHelper {
}
