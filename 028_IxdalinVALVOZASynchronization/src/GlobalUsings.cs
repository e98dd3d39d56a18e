global using MediatR;
global using Microsoft.Extensions.Logging;
global using SynchronizationContext = Ixdalin.VALVOZA.Synchronization.Models.Synchronization.SynchronizationContext;
global using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
