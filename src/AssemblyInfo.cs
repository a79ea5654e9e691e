using System.Runtime.CompilerServices ;
