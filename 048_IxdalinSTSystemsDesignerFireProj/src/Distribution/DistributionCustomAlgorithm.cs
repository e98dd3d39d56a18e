/*
 * Builds a project from distribution input by placing products into a fresh model tree. It retries
 * from scratch while the error handler reports a distribution limit. Solve converts the input once
 * into a configuration, then each attempt opens a new lifetime scope in InitProject, resolves the
 * runtime services into fields, and runs Distribute inside one transaction. Distribute puts the
 * first product under the system root and spreads each later product across the nodes of its first
 * matching parent product, least-loaded nodes first. A limited attempt disposes its scope and
 * resets the configuration, and Cancel stops the loop so that Solve returns null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Distribution
{
    internal class DistributionCustomAlgorithm : IDistributionAlgorithm
    {
        private readonly IDomainProjectHandler _projectHandler;

        private readonly Func<ILifetimeScopeHandler> _scopeFactory;

        private readonly ILogger _logger;

        private readonly DistributionInputHandler _distributionInputHandler;

        private readonly ILocalizationService _localizationService;

        private IDistributionErrorHandler _errorHandler;

        /// <summary>
        /// These services come from the current attempt's scope and are replaced by each
        /// InitProject call, so every helper method works on the project being built at that
        /// moment.
        /// </summary>
        private IRuntimeHelper _runtimeHelper;

        private IModelHelper _modelHelper;

        private IRuntime _runtime;

        private IPropertyService _propertyService;

        private ITaxonomyPropertyService _taxonomyPropertyService;

        /// <summary>
        /// Resolved per attempt as well. Its limit comes from the input's minimum loop length, and
        /// Solve disposes the one held from the last attempt.
        /// </summary>
        private CustomCableLengthHandler _customCableLengthHandler;

        /// <summary>
        /// Reset at the start of Solve and set by Cancel. It is checked after each product in
        /// Distribute and after each attempt in Solve.
        /// </summary>
        private bool _wasCanceled;

        public DistributionCustomAlgorithm(
            IDomainProjectHandler projectHandler,
            Func<ILifetimeScopeHandler> scopeFactory,
            ILogger logger,
            IDistributionErrorHandler errorHandler,
            DistributionInputHandler distributionInputHandler,
            ILocalizationService localizationService)
        {
            _projectHandler = projectHandler;
            _scopeFactory = scopeFactory;
            _logger = logger;
            _errorHandler = errorHandler;
            _distributionInputHandler = distributionInputHandler;
            _localizationService = localizationService;
        }

        public Project Solve(DistributionInput input)
        {
            _logger.Info("Start of the distibution algorithm");

            Project project = null;
            _wasCanceled = false;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // The input is converted only once. Retries reuse the same configuration after Reset,
            // so products are not rebuilt per attempt.
            var configuration = _distributionInputHandler.Handle(input);
            int iterationNr = 0;
            try
            {
                bool distributionLimitReached;
                do
                {
                    // Each attempt starts from an empty project in a new scope, so nodes from the
                    // previous attempt are not carried over.
                    project = InitProject(input);
                    Distribute(configuration);

                    // True means this attempt hit a distribution limit. Its project is dropped and
                    // the loop tries again unless Cancel was called.
                    distributionLimitReached = _errorHandler.TryHandleErrors(configuration);
                    if (distributionLimitReached)
                    {
                        CloseProject(project);
                        project = null;
                        configuration.Reset();
                    }                    

                    iterationNr++;
                }
                while (distributionLimitReached && !_wasCanceled);
            }
            catch (Exception)
            {
                // Any exception disposes the current attempt's scope before rethrowing, so the
                // caller never receives a half-built project.
                CloseProject(project);
                throw;
            }
            finally
            {
                // Runs on success and on exceptions alike.
                DisposeDistributionSpecificHandlers();
            }
            
            stopwatch.Stop();
            _logger.Info($"End of the distibution algorithm. {iterationNr} iterations. Total time: {stopwatch.Elapsed}");

            // A canceled run closes the last project's scope and returns null.
            if (_wasCanceled)
            {
                CloseProject(project);
            }

            return _wasCanceled ? null : project;
        }

        /// <summary>
        /// All node creation happens in one transaction. Products are processed in configuration
        /// order, and a parent product's nodes are used as they exist when its child product is
        /// reached.
        /// </summary>
        private void Distribute(DistributionConfiguration configuration)
        {           
            using (var transaction = _runtime.StartTransaction("ImmediateSavingTransactionName"))
            {
                Node systemNode = _runtime.Root;
                // System-level values, such as the project country, are applied to the root before
                // any product is added.
                configuration.SystemProperties.ForEach(kv =>
                {
                    SetProperty(systemNode, kv.Key, kv.Value.ToString());
                });
               
                // Handle always inserts the panel first, so the panel is created directly under
                // the root with its full quantity and no parent product.
                DistributionProduct startProd = configuration.Products.FirstOrDefault();
                AddProduct(startProd, null, systemNode, startProd.ExpectedQuantity, transaction.Context);

                var parentProduct = configuration.Products.Skip(1);
                foreach(DistributionProduct product in parentProduct)
                {
                    // The first product in list order whose main product is among this product's
                    // possible parents is used. A product with no such entry stops the whole
                    // distribution with an input error.
                    DistributionProduct parent = configuration.Products.FirstOrDefault(p => product.PossibleParents.Contains(p.MainProduct));
                    if (parent == null)
                    {
                        ProductInfo prod = _modelHelper.GetProductById(product.MainProduct);
                        string errorMessage = String.Format(Resources.DistributionProductNotSupportedMessage,
                            _localizationService.GetValue("FileImportFailed"), prod.Ctn);
                        throw new InputDistributionException(errorMessage);
                    }

                    List<Node> parents = GetParentNodes(parent);

                    // The expected quantity is split evenly over the parent's added quantity, with
                    // the remainder going one each to the first nodes. For example, 10 devices
                    // over 4 added loops gives 2 each plus 1 extra for nodes 0 and 1, so 3, 3, 2,
                    // 2. A parent with an added quantity of zero makes DivRem throw
                    // DivideByZeroException.
                    int quantity = Math.DivRem(product.ExpectedQuantity, parent.AddedQuantity, out int remainder);
                    for (int nodeIndex = 0; nodeIndex < parents.Count; ++nodeIndex)
                    {
                        Node parentNode = parents[nodeIndex];
                        int quantityToAdd = nodeIndex < remainder ? quantity + 1 : quantity;
                        // Nodes that would get zero receive no child, as when the expected
                        // quantity is below the node count.
                        if (quantityToAdd > 0)
                        {
                            AddProduct(product, parent, parentNode, quantityToAdd, transaction.Context);
                        }
                    }

                    // Cancel is honored only between products, so the current product is always
                    // finished first.
                    if (_wasCanceled)
                    {
                        break;
                    }
                }               
            }           
        }

        /// <summary>
        /// Sorting puts the least-loaded parent nodes first, so they receive the extra items from
        /// the remainder split.
        /// </summary>
        private List<Node> GetParentNodes(DistributionProduct parent)
        {
            List<Node> nodes = parent.GetNodes();
            nodes.Sort(CompareNodes);
            return nodes;
        }

        /// <summary>
        /// Orders by total child count, summing each child's Count. Ties between nodes with
        /// different parents go by each node's position among its own parent's children. Any
        /// remaining tie, and any tie between nodes sharing a parent, goes by DebugId, which gives
        /// a deterministic order.
        /// </summary>
        private int CompareNodes(Node x, Node y)
        {
            int xChildrenCount = _modelHelper.GetChildren(x).Sum(p => p.Count);
            int yChildrenCount = _modelHelper.GetChildren(y).Sum(p => p.Count);

            if (xChildrenCount != yChildrenCount)
            {
                return xChildrenCount.CompareTo(yChildrenCount);
            }

            Node xParent = _modelHelper.GetParent(x);
            Node yParent = _modelHelper.GetParent(y);
            if (xParent != yParent)
            {
                int xIndex = _modelHelper.GetChildren(xParent).ToList().IndexOf(x);
                int yIndex = _modelHelper.GetChildren(yParent).ToList().IndexOf(y);
                if (xIndex != yIndex)
                {
                    return xIndex.CompareTo(yIndex);
                }
            }

            return x.DebugId.CompareTo(y.DebugId);
        }

        /// <summary>
        /// Quantity-capable products get one node carrying the whole quantity. Otherwise a quantity
        /// of 3 becomes three nodes of quantity 1.
        /// </summary>
        private void AddProduct(DistributionProduct prod, DistributionProduct distParent, Node parent, int quantity, SearchContext context)
        {
            var productInfo = _modelHelper.GetProductById(prod.MainProduct);
            if (_modelHelper.SupportsQuantity(productInfo))
            {
                AddProductInternal(prod, parent, quantity, context);
            }
            else // the case when product does not support quantity - e.g. SLC
            {
                for(int i = 0; i < quantity; ++i)
                {                    
                    AddProductInternal(prod, parent, 1, context);
                }
            }

            // The parent product is recorded after the nodes exist, and it is null for the first
            // product.
            prod.Parent = distParent;            
        }

        /// <summary>
        /// Each created node is registered on the product so that later products can use it as a
        /// parent.
        /// </summary>
        private void AddProductInternal(DistributionProduct prod, Node parent, int quantity, SearchContext context)
        {
            var productInfo = _modelHelper.GetProductById(prod.MainProduct);
            Node node = _runtimeHelper.CreateNewAndConnect(productInfo, quantity, null, parent, context);

            prod.Properties.ForEach(kv =>
            {
                SetProperty(node, kv.Key, kv.Value.ToString());
            });

            // Zero means no secondary product, as set by CreateDistributionProduct.
            if (prod.SecondaryProduct != 0)
            {
                ProductInfo secondaryProduct = _modelHelper.GetProductById(prod.SecondaryProduct);
                _taxonomyPropertyService.AddToTaxonomySelection(node, secondaryProduct);
            }

            prod.AddNode(node);
        }

        /// <summary>
        /// Values arrive as strings. Only an enabled property with this id on the node is used. A
        /// property without a value list takes the value as given. A property with a value list
        /// needs a match on a value's English display name or on its value text, and the list value
        /// itself is stored.
        /// </summary>
        private void SetProperty(Node node, string propertyId, object value)
        {
            PropertyDescriptor property = _propertyService.GetProperties(node, null, true).Where(s => s.Definition.Definition.PropertyId == propertyId && s.Enabled).FirstOrDefault();

            if (property != null)
            {
                if (property.PossibleValues == null || !property.PossibleValues.Any())
                {
                    node.PropertyBag.SetProperty(propertyId, value);
                    return;
                }

                PossibleValue possibleValue = property.PossibleValues.FirstOrDefault(s => s.DisplayNameProvider.GetDisplayName("en") == value.ToString()
                    || s.Value.ToString() == value.ToString());

                if (possibleValue != null)
                {
                    node.PropertyBag.SetProperty(propertyId, possibleValue.Value);
                    return;
                }
            }

            // Reached when the property is missing, disabled or has no matching value. The error
            // names the property and the product's CTN.
            PropertyDecriptorDefinition propertyDescriptorDefinition = _propertyService.PropertyDecriptorDefinitions.FirstOrDefault(p => p.Definition.PropertyId == propertyId);
            string errorMessage = String.Format(Resources.DistributionPropertyValueNotSupportedForProduct,
                _localizationService.GetValue("FileImportFailed"), propertyDescriptorDefinition.Definition.DisplayNameProvider.DisplayName,
                value, node.ProductInfo.Ctn);

            throw new InputDistributionException(errorMessage);
        }

        /// <summary>
        /// The new scope is owned by the returned project and is disposed through CloseProject. The
        /// handlers must be resolved before ProcessInputParameters, which configures the cable
        /// length handler.
        /// </summary>
        private Project InitProject(DistributionInput input)
        {
            var scope = _scopeFactory();        

            ProjectDescriptor descriptor = new ProjectDescriptor(input.ProjectName);
            Project project = scope.Resolve<Project>();
            project.LifetimeScopeHandler = scope;
            project.Descriptor = descriptor;
            project.DomainProjectHandler = _projectHandler;
            _projectHandler.CreateEmpty(project);            

            _runtime = scope.Resolve<IRuntime>();
            _runtimeHelper = scope.Resolve<IRuntimeHelper>();
            _modelHelper = scope.Resolve<IModelHelper>();
            _propertyService = scope.Resolve<IPropertyService>();
            _taxonomyPropertyService = scope.Resolve<ITaxonomyPropertyService>();
            InitDistributionSpecificHandlers(scope);
            ProcessInputParameters(input);

            return project;
        }

        private void ProcessInputParameters(DistributionInput input)
        {           
            // Only the first parameters entry is used, and First throws on an empty list.
            var parameters = input.Parameters.First();
            _customCableLengthHandler.SetLimit(parameters.MinimumLoopLength);
        }

        private void CloseProject(Project project)
        {
            // A null project is ignored, as after a limit was reached or when no attempt created
            // one.
            project?.LifetimeScopeHandler.Dispose();
        }

        private void InitDistributionSpecificHandlers(ILifetimeScopeHandler scope)
        {
            _customCableLengthHandler = scope.Resolve<CustomCableLengthHandler>();
        }

        private void DisposeDistributionSpecificHandlers()
        {
            _customCableLengthHandler.Dispose();
        }

        /// <summary>
        /// Only sets the flag. The running Solve notices it after the current product or attempt
        /// and returns null.
        /// </summary>
        public void Cancel()
        {
            this._wasCanceled = true;
        }
    }
}
