/*
 * Starts and stops a plugin for the front-office host. The constructor sets up a Serilog logger
 * that writes to Sentry and to the host's log sink, initializes the payment plugin context and the
 * view session, and then passes a shared subscription stack to Main.Run, which may push
 * disposables onto it. Any startup exception is logged through the host log instead of being
 * rethrown. Dispose tears things down in roughly reverse order: it stops Main, disposes each
 * subscription, shuts down the view session, and flushes the logger last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Plugin.Extension;
using Plugin.NewPay;
using Resto.Front.Api.Attributes.JetBrains;
using Resto.Front.Api.Data.Organization;
using Serilog;
using Serilog.Events;
using Sentry.Serilog;
using LoggerConfiguration = Serilog.LoggerConfiguration;
using PluginContext = Resto.Front.Api.PluginContext;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

namespace Plugin 
{
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin 
    {
        /// <summary>
        /// A stack makes disposal last-in-first-out, so the most recently registered subscription
        /// is released first.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint() 
        {
            subscriptions = new Stack<IDisposable>();

            try {
                // The logger must exist before Main.Run and the startup message below, since both
                // write through Log.
                InitializeComponents();
                ViewSession.Initialize();
            
                Main.Run(subscriptions);
                
                // This is logged at Warning so it reaches Sentry as an event; an Information
                // message would only become a breadcrumb.
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", "iiko-fps", "0.7.2", "official");
            } catch(Exception exception) {
                PluginContext.Log.Error(exception.Message, exception);
            }
        }

        private void InitializeComponents() 
        {
            InitializeLogger();
            
            NewPay.PluginContext.Initialize();
        }

        private static void InitializeLogger() 
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", "iiko-fps")
                .Enrich.WithProperty("SourceName", "plugin")
                .Enrich.WithProperty("ReleaseVersion", "0.7.2")
                .Enrich.WithProperty("ReleaseType", "official")
                .WriteTo.Sentry(item => 
                {
                    item.Dsn = "https://00000000000000000000000000000000@sentry.example/38";
                    item.SendDefaultPii = true;
                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 300;
                    item.Environment = "official";
                    item.Release = "0.7.2";
                    // Messages at Information and above are kept as breadcrumbs (up to 300) and
                    // attached to later events; only Warning and above are sent as events.
                    item.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    item.MinimumEventLevel = LogEventLevel.Warning;
            
                    item.DefaultTags.Add("ProjectName", "iiko-fps");
                    item.DefaultTags.Add("SourceName", "plugin");
                    item.DefaultTags.Add("ReleaseVersion", "0.7.2");
                    item.DefaultTags.Add("ReleaseType", "official");
                
                    // The host lookups run during logger configuration, so if one throws, logger
                    // setup is aborted and the constructor's catch handles the error.
                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        private static void AddIikoTags(SentrySerilogOptions item) 
        {
            var hostTerminal = PluginContext.Operations.GetHostTerminal();
            
            item.DefaultTags.Add("TerminalId", hostTerminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", hostTerminal.Name);
            
            var hostRestaurant = PluginContext.Operations.GetHostRestaurant();
  
            item.DefaultTags.Add("CompanyName", hostRestaurant.CompanyName);
            item.DefaultTags.Add("DepartmentId", hostRestaurant.DepartmentId.ToString());
        }

        public void Dispose() 
        {
            try {
                // InvalidComObjectException is silently ignored here and in the loop below, while
                // other exceptions are logged; in either case teardown continues.
                Main.Stop();
            } catch (InvalidComObjectException) {
                
            } catch(Exception exception) {
                PluginContext.Log.Error(exception.Message, exception);
            }
            
            // Each pop is wrapped in its own try, so one failing subscription does not stop the
            // remaining ones from being disposed.
            while(subscriptions.Any()) 
            {
                try {
                    subscriptions.Pop().Dispose();
                } catch (InvalidComObjectException) {
                    
                } catch(Exception exception) {
                    PluginContext.Log.Error(exception.Message, exception);
                }
            }
            
            try {
                ViewSession.Shutdown();
            } catch (Exception exception) {
                PluginContext.Log.Error(exception.Message, exception);
            }
            
            // The flush comes after every teardown step, so buffered Serilog events from those
            // steps are delivered before the plugin stops.
            Log.CloseAndFlush();
            
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
