/*
 * Autofac module that sets up the product-information (PIM) import. It maps technical attributes
 * to unit-suffixed source keys, registers the property handlers that pull product fields out of
 * category XML, and registers the photo, icon, product-info storage and checker services. Every
 * property handler is registered as IPropertyHandler, and Autofac keeps all of those
 * registrations, so resolving IEnumerable<IPropertyHandler> returns the whole set in registration
 * order; the two IPimCheckerRule registrations work the same way. Load only records factories, and
 * each lambda runs later, when a scope first needs that component.
 */
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
	/// <summary>
	/// PIM module
	/// </summary>
	public class Module : global::Autofac.Module
	{
		// The resource codes.
		private const string DataSheetResourceCode = "51";
		/// <summary>
		/// Each code picks the linked resource that one DocumentsProductHandler below reads, and
		/// CadUrlResourceCode does the same for the CadResourceUrlHandler. The codes are strings,
		/// so leading zeros such as "01" are kept.
		/// </summary>
		private const string CadUrlResourceCode = "70";
		private const string InstallationManualResourceCode = "58";
		private const string InstallationNoteResourceCode = "60";
		private const string QuickInstallationGuideResourceCode = "71";
		private const string OperationManualResourceCode = "59";
		private const string QuickUserGuideResourceCode = "33";
		private const string BrochureResourceCode = "01";
		private const string BimFileResourceCode = "78";

		/// <summary>
		/// Setups the dependency injection.
		/// </summary>
		protected override void Load(ContainerBuilder builder)
		{

            // Register technical attribute handlers
            // For Min/Max Curr Consumption
            builder.RegisterTechnicalHandler("MinCurrConsum", "custom.Ixdalin.data.electrical.MinCurrConsum.mA");
            builder.RegisterTechnicalHandler("MaxCurrConsum", "custom.Ixdalin.data.electrical.MaxCurrConsum.mA");
            builder.RegisterTechnicalHandler("MinAuxCurr", "custom.Ixdalin.data.electrical.MinAuxCurr.mA");
            builder.RegisterTechnicalHandler("MaxAuxCurr", "custom.Ixdalin.data.electrical.MaxAuxCurr.mA");
            builder.RegisterTechnicalHandler("MinCurrConsConvLine", "custom.Ixdalin.data.electrical.MinCurrConsConvLine.mA");
            builder.RegisterTechnicalHandler("MaxCurrConsConvLine", "custom.Ixdalin.data.electrical.MaxCurrConsConvLine.mA");
            builder.RegisterTechnicalHandler("MinCurrConsNAC", "custom.Ixdalin.data.electrical.MinCurrConsNAC.mA");
            builder.RegisterTechnicalHandler("MaxCurrConsNAC", "custom.Ixdalin.data.electrical.MaxCurrConsNAC.mA");
            builder.RegisterTechnicalHandler("MinCurrConsRail", "custom.Ixdalin.data.electrical.MinCurrConsRail.mA");
            builder.RegisterTechnicalHandler("MaxCurrConsRail", "custom.Ixdalin.data.electrical.MaxCurrConsRail.mA");
            // MinLSNCurrCons and MaxLSNCurrCons share one source key, LSNCurrCons.mA, and split it
            // through the Min and Max registrations. The pairs above each have a key of their own.
            builder.RegisterMinTechnicalHandler("MinLSNCurrCons", "custom.Ixdalin.data.electrical.LSNCurrCons.mA");
            builder.RegisterMaxTechnicalHandler("MaxLSNCurrCons", "custom.Ixdalin.data.electrical.LSNCurrCons.mA");
            builder.RegisterTechnicalHandler("InrushCurr", "custom.Ixdalin.data.electrical.InrushCurr.mA");
            builder.RegisterTechnicalHandler("PowerDissi", "custom.Ixdalin.data.electrical.PowerDissi.W");
            //Min- and Max Operational Voltage handled separately!
            builder.RegisterMinTechnicalHandler("MinOperVolt", "custom.Ixdalin.data.electrical.OperVolt.VDC");
            builder.RegisterTechnicalHandler("MinOutVolt", "custom.Ixdalin.data.electrical.MinOutVolt.VDC");
            builder.RegisterTechnicalHandler("MaxOutVolt", "custom.Ixdalin.data.electrical.MaxOutVolt.VDC");
            builder.RegisterTechnicalHandler("MinLoadRes", "custom.Ixdalin.data.electrical.MinLoadRes.ohm");

            // Register custom technical attribute handlers
            builder.RegisterCustomTechnicalHandler<ConformityHandler>("NumberOfPossibleElementsTransmissionPath", "custom.Ixdalin.data.systemint.conf");
            // Custom handlers give the handler class as a generic argument in place of the default
            // technical handler, paired with the property name and the source key.
            builder.RegisterCustomTechnicalHandler<AuxPowerSourceTechnicalHandler>("SuppTypeAuxPowerSupplySource", "custom.Ixdalin.data.electrical.SuppTypeAuxPowerSupplySource");

            // Register product PIM properties- and taxonomy handlers
            builder
                .Register(s => new LocalizedNodeHandler("Tender", new[] { "content", "tendertexts" }))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // Vepos is copied from the category attribute of the same name, with surrounding
            // whitespace trimmed. InstancePerLifetimeScope builds one handler per lifetime scope
            // and shares it across every resolution inside that scope.
            builder.Register(s => new CategoryAttributeHandler("Vepos", "Vepos", v => v.Trim())).As<IPropertyHandler>()
                .InstancePerLifetimeScope();

            // A value holding more than one ';'-separated part is replaced by the fixed code
            // "5775", and a single value is only trimmed. For example, "A;B" splits into 2 parts
            // and becomes "5775", while " X " becomes "X".
            builder.Register(s => new CategoryAttributeHandler("AssetKey", "AssetKey",
                    v => v.Split(';').Length > 1 ? "5775" : v.Trim()))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // SAPNumber takes no transform function, so the attribute value is used as given.
            builder.Register(s => new CategoryAttributeHandler("SAPNumber", "SAPNumber"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // PhotoUrl takes photo group index 0 under content/product-photos, with no extension
            // filter.
            builder.Register(s => new PhotoHandler("PhotoUrl", new[] { "content", "product-photos" }, "name", 0))
				.As<IPropertyHandler>().InstancePerLifetimeScope();

            // Icon and IconData read the same product-photos node as PhotoUrl, limited by the
            // ".svg" extension and by the second photo group (index 1).
            builder.Register(s => new PhotoHandler("Icon", new[] { "content", "product-photos" }, "name", 1, extension: ".svg"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // IconData uses the same node, group and ".svg" filter as Icon, and it also receives
            // an ILogger resolved from the scope that builds it.
            builder.Register(s => new IconHandler(s.Resolve<ILogger>(), "IconData", new[] { "content", "product-photos" }, "name", 1, extension: ".svg"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // The taxonomy handler reads classification/filter-criteria and gets an ISerializer
            // from the container when it is constructed.
            builder.Register(s => new TaxonomyHandler(s.Resolve<ISerializer>(), "Taxonomy", new[] { "classification", "filter-criteria" }, "class", "PlanningTool.FireTaxonomyNode"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // Produces one PimItem per "maktx" child of "productname", with that child's "lang"
            // attribute as the aspect; see StatusHandler.
            builder
                .Register(s => new StatusHandler("SAPMatDescription", new[] { "productname" }, "maktx", "lang"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // All document URL handlers read linked-resources with "streams", and they differ only
            // in the property name and the resource code they filter on.
            builder
                .Register(s => new DocumentsProductHandler("DataSheetUrl", new[] { "linked-resources" }, DataSheetResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            builder
                .Register(s => new DocumentsProductHandler("InstallationManualUrl", new[] { "linked-resources" }, InstallationManualResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            builder
                .Register(s => new DocumentsProductHandler("InstallationNoteUrl", new[] { "linked-resources" }, InstallationNoteResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            builder
                .Register(s => new DocumentsProductHandler("QuickInstallationGuideUrl", new[] { "linked-resources" }, QuickInstallationGuideResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            builder
                .Register(s => new DocumentsProductHandler("OperationManualUrl", new[] { "linked-resources" }, OperationManualResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            builder
                .Register(s => new DocumentsProductHandler("QuickUserGuideUrl", new[] { "linked-resources" }, QuickUserGuideResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            builder
                .Register(s => new DocumentsProductHandler("BrochureUrl", new[] { "linked-resources" }, BrochureResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            builder
                .Register(s => new DocumentsProductHandler("BimFileUrl", new[] { "linked-resources" }, BimFileResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();
            // The CAD URL uses its own handler type but the same node path, code-constant and
            // "streams" layout as the document handlers.
            builder
                .Register(s => new CadResourceUrlHandler("CadResourceUrl", new[] { "linked-resources" }, CadUrlResourceCode, "streams"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            // Availability is read from the "status" node with its "regions" data.
            builder
                .Register(s => new AvailabilityStatusNodeHandler("AvailabilityStatus", "status", "regions"))
                .As<IPropertyHandler>().InstancePerLifetimeScope();

            builder.RegisterType<ProductIconsService>().As<IProductIconsService>().SingleInstance();
            builder.RegisterType<ProductPhotosService>().As<IProductPhotosService>().SingleInstance();
			// As a SingleInstance, the photos provider is released only when the container is
			// disposed. OnRelease then calls Dispose, which writes the photo metadata file.
			builder.RegisterType<ProductPhotosProvider>().As<IProductPhotosProvider>()
				.OnRelease(f => f.Dispose()).SingleInstance();

			// The XML storage provider and the info provider get one instance per lifetime scope,
			// and the storage provider is shared by the whole container.
			builder.RegisterType<ProductInfoXmlStorageProvider>().As<IProductInfoXmlStorageProvider>().InstancePerLifetimeScope();
			builder.RegisterType<ProductInfoStorageProvider>().As<IProductInfoStorageProvider>().SingleInstance();
			builder.RegisterType<ProductInfoProvider>().As<IProductInfoProvider>().InstancePerLifetimeScope();
			builder.RegisterType<PimItemValueConverter>().As<IPimItemValueConverter>().InstancePerLifetimeScope();

			// Both rules share the IPimCheckerRule service, so they can be resolved together as a
			// collection.
			builder.RegisterType<CorrespondenceRule>().As<IPimCheckerRule>().InstancePerLifetimeScope();
			builder.RegisterType<PhotoRequiredRule>().As<IPimCheckerRule>().InstancePerLifetimeScope();
			builder.RegisterType<PimChecker>().As<IPimChecker>().InstancePerLifetimeScope();

			base.Load(builder);
		}
    }
}
