// The files of this assembly write the SelraNix interfaces as Interfaces.X inside namespace SolviDex.
global using Interfaces = SelraNix.Interfaces;
