namespace Elrevio.LorneZa.Helpers.Data
{
    /// <summary>
    /// The suite's data services. A member's name is the service's key under the machine registry's
    /// SOFTWARE\Jalrevik Technology\Suite\DataService, where its connection string is kept (read by
    /// DataHelper through ObdaTix). Registry key names ignore case, so Jalrevik and JALREVIK, the two
    /// spellings the callers use, reach one and the same service.
    /// </summary>
    public enum EService
    {
        Jalrevik,
        JALREVIK,
        AnalyzeRepository,
        Analize,
        BpBam,
        BpEngine,
        BpRepository,
        BpService,
        ConectionString,
        DigitalGate,
        Elrevio,
        Engine,
        eOperativosJW,
        HostService,
        JalrevikAnalyze,
        Log,
        Org0001_JALREVIK_BPMSuite,
        Org0001_JALREVIK_BPMSuite_SandBox,
        Org0001_JALREVIK_BRules,
        PECTRABAM,
        Services,
        SSO_SECURITY,
        SYAService,
        User,
        USR_Manager,
        Usuario
    }
}
