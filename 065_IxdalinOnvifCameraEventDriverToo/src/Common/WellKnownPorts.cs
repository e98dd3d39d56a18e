/*
 * Default port constants: HTTP 80, HTTPS 443 and Rcpp 1756, plus a Vsg-prefixed set for the same
 * three.
 */
namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    public static class WellKnownPorts
    {
        public const int Http = 80;

        public const int Https = 443;

        public const int Rcpp = 1756;

        public const int VsgHttp = 8080;

        public const int VsgHttps = 8443;

        public const int VsgRcpp = 8756;
    }
}
