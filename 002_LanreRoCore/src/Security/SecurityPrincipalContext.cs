namespace LanreRo.Core.Security
{
    public class SecurityPrincipalContext 
    {
    }
}
