/*
 * Drives navigation of the WPF shell's "MainRegion" through Prism. Most Goto methods first move
 * themselves onto the UI thread and get the IRegionManager from the service locator. Where they
 * register a view, they look its type up by full name in one of four module assemblies, add it
 * under a fixed name through AddView, and then call RequestNavigate with a relative Uri.
 * Job-editing screens also receive NavigationParameters holding a navigation-info object that
 * pairs the caller's job with a fresh working copy. The single instance is built lazily through a
 * nested holder, and CurrentView and PreviousViewName keep a one-step history set by other code.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;

using CommonServiceLocator;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism;

using BIUCore.Models;
using BackItUp.Infrastructure.Navigation;
using BackItUp.Infrastructure.Interface;
using BackItUp.Common;
using BackItUp.NLogger;
using BackItUp.Infrastructure.Models;
using BIUCore.Cloud;
using Utilities.Common;

namespace BackItUp.Infrastructure
{
	public sealed class ViewController
	{
        /// <summary>
        /// Holder class whose static field is initialized only when Nested is first touched, on the
        /// first read of Instance, so the four module assemblies are loaded then; the runtime runs
        /// that initializer once even under concurrent access, and if the constructor throws, every
        /// later read of Instance fails with a TypeInitializationException.
        /// </summary>
        private static class Nested
        {
            internal static readonly ViewController instance = new ViewController();
        }

        public static ViewController Instance
        {
            get { return Nested.instance; }
        }

		/// <summary>
		/// Module assemblies loaded once in the constructor and reused by every Goto method to find
		/// view types by full name; Assembly.GetType returns null for an unknown name, and each
		/// caller then returns without navigating.
		/// </summary>
		private Assembly homeAssembly;
		private Assembly backupAssembly;
		private Assembly restoreAssembly;
		private Assembly syncAssembly;

        /// <summary>
        /// Private, so Instance is the only way to obtain an object; the four modules are loaded in
        /// order and an exception from any of them escapes the constructor, leaving no instance.
        /// </summary>
        private ViewController()
        {
            LogHelper.UILogger.Debug("ViewController ctr");

            homeAssembly = Assembly.Load("BackItUp.Modules.Home");
            if (null == homeAssembly)
            {
                throw new ArgumentNullException("Cannot find module: BackItUp.Modules.Home");
            }

            backupAssembly = Assembly.Load("BackItUp.Modules.Backup");
            if (null == backupAssembly)
            {
                throw new ArgumentNullException("Cannot find module: BackItUp.Modules.Backup");
            }

            restoreAssembly = Assembly.Load("BackItUp.Modules.Restore");
            if (null == restoreAssembly)
            {
                throw new ArgumentNullException("Cannot find module: BackItUp.Modules.Restore");
            }

            syncAssembly = Assembly.Load("BackItUp.Modules.Sync");
            if (null == syncAssembly)
            {
                throw new ArgumentNullException("Cannot find module: BackItUp.Modules.Sync");
            }
        }

        /// <summary>
        /// Each relative Uri names the navigation target that Prism looks up in MainRegion, so its
        /// string must equal the name passed to AddView for that view, for example
        /// "BackupTargetEXView" behind BackupTargetViewUri; the views behind AccountUpgradeViewUri,
        /// HomeViewUri, BackupJobListViewUri, SyncViewUri and MobileBackupViewUri are never added
        /// here, so navigating to them relies on whatever Prism can resolve for those names.
        /// </summary>
        private static Uri AccountUpgradeViewUri = new Uri("AccountUpgradeView", UriKind.Relative);
        private static Uri HomeViewUri = new Uri("HomeView", UriKind.Relative);
        private static Uri HomeNoJobViewUri = new Uri("NoneJobHomeView", UriKind.Relative);
        private static Uri BackupJobListViewUri = new Uri("JobListView", UriKind.Relative);
        private static Uri BackupTypeSelectionViewUri = new Uri("BackupTypeSelectionView", UriKind.Relative);
        private static Uri BackupTypeSelectionViewEXUri = new Uri("BackupTypeSelectionViewEX", UriKind.Relative);
        private static Uri BackupOnlineStorageSelectionViewUri = new Uri("OnlineStorageSelectionView", UriKind.Relative);
        private static Uri BackupSourcesViewUri = new Uri("BackupSourcesView", UriKind.Relative);
        private static Uri BackupTargetViewUri = new Uri("BackupTargetEXView", UriKind.Relative);
        private static Uri BackupOptionViewUri = new Uri("BackupOptionView", UriKind.Relative);
        private static Uri SyncViewUri = new Uri("SyncView", UriKind.Relative);
        private static Uri SyncFolderSelectViewUri = new Uri("SyncFoldersSelectView", UriKind.Relative);
        private static Uri RestoreSourcesViewUri = new Uri("RestoreSourcesViewEX", UriKind.Relative);
        private static Uri MobileBackupViewUri = new Uri("PageSmartPhoneBackup", UriKind.Relative);

        /// <summary>
        /// Set by other code, not by the Goto methods, so it reflects only what callers report;
        /// GotoSignInView reads it and needs it to be non-null.
        /// </summary>
        private IViewInfo currentView;
        private string previousViewName = string.Empty;

        /// <summary>
        /// The setter copies the outgoing view's name into PreviousViewName before replacing it;
        /// for example, assigning view A and then view B leaves PreviousViewName as A's name, while
        /// the very first assignment leaves it empty.
        /// </summary>
        public IViewInfo CurrentView
        {
            get
            {
                return currentView;
            }
            set
            {
                // After a null has been assigned, the next assignment finds no current view and
                // leaves PreviousViewName unchanged.
                if (null != currentView)
                {
                    PreviousViewName = currentView.ViewName;
                }
                currentView = value;
            }
        }
        /// <summary>
        /// Plain storage that can also be written directly, which overwrites the name the
        /// CurrentView setter recorded.
        /// </summary>
        public string PreviousViewName
        {
            get
            {
                return previousViewName;
            }
            set
            {
                previousViewName = value;
            }
        }

		#region Common
		/// <summary>
		/// Looks the view up by the name it was added under and, if found, removes it from the
		/// region; every exception, including a failed region lookup, is caught and logged, so a
		/// caller never learns whether removal happened.
		/// </summary>
		public void RemoveView(string regionName, string viewName)
		{
			try
			{
				IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
				if (null == regionManager)
				{
					throw new ArgumentNullException("IRegionManager");
				}

				IRegion region = regionManager.Regions[regionName];
				if (null == region)
				{
					throw new ArgumentNullException("IRegion");
				}

				var view = region.GetView(viewName);
				if (null != view)
				{
                    // Cleanup runs while the view is still in the region, giving it a chance to
                    // release what it holds before Prism drops it.
                    if (view is ICleanup)
                    {
						(view as ICleanup).Cleanup();
                    }
					region.Remove(view);
				}
			}
			catch (Exception ex)
			{
				LogHelper.UILogger.Error("RemoveView exception", ex);
			}
		}

		/// <summary>
		/// Idempotent per name: if the region already holds a view under viewName, nothing is
		/// created, so repeated navigation reuses that one instance and keeps its state.
		/// </summary>
		public void AddView(string regionName, string viewName, Type type)
		{
			// The region manager and region checks sit outside the try block, so their failures
			// reach the caller, while errors from creating or adding the view are only logged.
			IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
			if (null == regionManager)
			{
				throw new ArgumentNullException("IRegionManager");
			}

			IRegion region = regionManager.Regions[regionName];
			if (null == region)
			{
				throw new ArgumentNullException("IRegion");
			}

			try
			{
				var view = region.GetView(viewName);
				if (null == view)
				{
					// Resolved through the service locator rather than new, so the container
					// supplies the view's constructor dependencies; type comes from one of the
					// module assemblies.
					view = ServiceLocator.Current.GetInstance(type);
					region.Add(view, viewName);
				}
			}
			catch (Exception ex)
			{
				LogHelper.UILogger.Error("AddView exception", ex);
			}
		}

		/// <summary>
		/// Returns the region's Context as NavigationParameters, or null when no region has that
		/// name or its context is some other object; regionManager must be non-null because it is
		/// dereferenced unguarded.
		/// </summary>
		public NavigationParameters GetExistNavigationParameters(IRegionManager regionManager, string regionName)
		{
			NavigationParameters parameters = null;
			if (regionManager.Regions.ContainsRegionWithName(regionName))
			{
				parameters = regionManager.Regions[regionName].Context as NavigationParameters;
			}
			return parameters;
		}
		#endregion

		#region Main UI Navigation
		/// <summary>
		/// Sign in to internet storage
		/// </summary>
		public void SignInToOnlineStorage(object obj, OnlineTarget onlineTarget = OnlineTarget.OneDrive)
		{
            // Both guards here recur across the Goto methods: with no WPF Application the call
            // does nothing, and when called off the UI thread the method re-queues itself through
            // BeginInvoke with the same arguments and returns at once, so the caller does not wait
            // and the work runs later on the dispatcher thread.
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object, OnlineTarget>(SignInToOnlineStorage), obj, onlineTarget);
                return;
            }

            // The window type comes from the backup module; the argument array order of target
            // then obj must match one of its constructors, or CreateInstance throws.
            Type signInType = backupAssembly.GetType("BackItUp.Modules.Backup.Controls.SignInWindow");
            if (null == signInType)
            {
                return;
            }

            object signInObj = Activator.CreateInstance(signInType, new object[] {onlineTarget, obj});
            // ShowDialog blocks the UI thread's caller until the sign-in window closes.
            if (null != signInObj && signInObj is Window)
            {
                (signInObj as Window).ShowDialog();
            }
		}

        /// <summary>
        /// do a naviation action: display the OnlineSignInView
        /// </summary>
        public void GotoSignInView(object obj, OnlineTarget onlineTarget = OnlineTarget.OneDrive)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object, OnlineTarget>(GotoSignInView), obj, onlineTarget);
                return;
            }

            // Skips navigation when the sign-in view is already current; CurrentView must have
            // been set before this runs, since its ViewName is read without a null check.
            if (ViewController.Instance.CurrentView.ViewName.CompareTo("OnlineSignInView") == 0)
            {
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = homeAssembly.GetType("BackItUp.Modules.Home.Cloud.OnlineSignInView");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "OnlineSignInView", type);

                // The query carries values the sign-in view reads from its navigation Uri.
                UriQuery query = new UriQuery();
                // obj must be null or a boxed bool: null yields "false" because a null bool? never
                // equals true, a boxed true yields "true", and any other type makes the cast
                // throw.
                query.Add("IsNavigationVisibility", (true == (bool?) obj) ? "true" : "false");
                query.Add("OnlineTarget", onlineTarget.ToString());
                Uri uri = new Uri("OnlineSignInView" + query.ToString(), UriKind.Relative);
                // The completion callback only logs the result, so a failed navigation is visible
                // only in the UI log.
                regionManager.RequestNavigate("MainRegion", uri, new Action<NavigationResult>(OnSignInNavigationCompleted));
        }

		/// <summary>
		/// Prism callback for the sign-in navigation; logging is its only effect.
		/// </summary>
		private void OnSignInNavigationCompleted(NavigationResult result)
		{
			LogHelper.UILogger.DebugFormat("OnSignInNavigationCompleted, result is {0}", result.Result.ToString());
		}

        /// <summary>
        /// do a naviation action: display the AccountUpgradeView
        /// </summary>
        public void GotoAccountUpgradeView(UpgradeSettingInfo settingInfo, bool isUserExistContext = true)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<UpgradeSettingInfo, bool>(GotoAccountUpgradeView), settingInfo, isUserExistContext);
                return;
            }

            #region Track GA Event
            // settingInfo is dereferenced unguarded, so it must not be null; the analytics event
            // is sent only when it names one.
            if (!string.IsNullOrEmpty(settingInfo.EventName))
            {
                AnalyticsHelper.TrackEvent("Account", settingInfo.EventName);
            }
            #endregion

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            // When isUserExistContext is true, the parameters object already stored as
            // MainRegion's context is reused, so its other entries travel on to the upgrade view;
            // otherwise, or when there is none, a new empty set is used.
            NavigationParameters parameters = null;
            if (isUserExistContext)
            {
                parameters = GetExistNavigationParameters(regionManager, "MainRegion");
            }
            if (null == parameters)
            {
                parameters = new NavigationParameters();
            }

			// update entities
			parameters.Remove(StringConstant.PARAM_KEY_CLOUD_UPGRADESETTINGINFO);
			// Removing first keeps a single entry under this key, holding the latest settingInfo;
			// when the existing context is reused, that shared object is changed in place.
			parameters.Add(StringConstant.PARAM_KEY_CLOUD_UPGRADESETTINGINFO, settingInfo);
			regionManager.RequestNavigate("MainRegion", AccountUpgradeViewUri, parameters);
        }

        /// <summary>
        /// do a naviation action: display the HomeView
        /// </summary>
        public void GotoHomeView(object obj = null)
        {
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object>(GotoHomeView), obj);
                return;
            }

            // Several Goto methods below this fetch the region manager before they resolve the
            // view type, so a missing manager throws rather than being skipped like a missing
            // type.
            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            // No Job View
            if (0 == UIJobController.Instance.UiJobs.Count && null == obj)
            {
                Type type = homeAssembly.GetType("BackItUp.Modules.Home.NoneJobHomeView");
                if (null == type)
                {
                    return;
                }
                // Only the no-job view is registered here; HomeView is navigated to without an
                // AddView call.
                AddView("MainRegion", "NoneJobHomeView", type);

                regionManager.RequestNavigate("MainRegion", HomeNoJobViewUri, new Action<NavigationResult>(OnHomeNavigationCompleted));
            }
            // Home View
            else
            {
                NavigationParameters parameters = new NavigationParameters();
                // Only a Job is forwarded, under the modified-job key; any other obj just selects
                // the HomeView branch.
                if (null != obj && obj is Job)
                {
                    parameters.Add(StringConstant.PARAM_KEY_HOME_MODIFIEDJOB, obj);
                }
				regionManager.RequestNavigate("MainRegion", HomeViewUri, new Action<NavigationResult>(OnHomeNavigationCompleted), parameters);
            }
        }

		/// <summary>
		/// Shared completion callback for both home branches; it only logs.
		/// </summary>
		private void OnHomeNavigationCompleted(NavigationResult result)
		{
			LogHelper.UILogger.DebugFormat("OnHomeNavigationCompleted, result is {0}", result.Result.ToString());
		}

		public void GotoSyncView(object obj)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object>(GotoSyncView), obj);
                return;
            }

            #region Analytics
            // The page view is recorded before the region manager is fetched, so it is tracked
            // even if navigation then fails.
            AnalyticsHelper.TrackPageView(AnalyticsHelper.Screens.SyncList);
            #endregion

			IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
			if (null == regionManager)
			{
				throw new ArgumentNullException("IRegionManager");
			}

			// obj is used only when the call is re-queued; no parameters are passed to the sync
			// list.
			regionManager.RequestNavigate("MainRegion", SyncViewUri);
		}

		/// <summary>
		/// navigate to SyncFoldersSelectView
		/// </summary>
		public void GotoSyncFolderSelectView(object obj)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object>(GotoSyncFolderSelectView), obj);
                return;
            }

			IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
			if (null == regionManager)
			{
				throw new ArgumentNullException("IRegionManager");
			}

			Type type = syncAssembly.GetType("BackItUp.Modules.Sync.SyncFoldersSelectView");
			if (null == type)
			{
				return;
			}
			AddView("MainRegion", "SyncFoldersSelectView", type);

			// Any obj that is not a SyncJob, null included, is treated as a request to create a
			// new job.
			SyncJob sourceJob = obj as SyncJob;
			NavigationParameters parameter = new NavigationParameters();

            SyncNaviInfo naviInfo = new SyncNaviInfo();
			naviInfo.IsCreateNew = false;
			// TempJob is always a fresh sync job, whichever branch follows; the target view
			// receives both it and OriginalJob in one SyncNaviInfo.
			naviInfo.TempJob = Job.CreateNewJob(JobType.Sync) as SyncJob;
			// IsCreateNew tells the target view whether OriginalJob is the caller's job (false) or
			// a fresh placeholder (true).
			if (null != sourceJob)
			{
				naviInfo.OriginalJob = sourceJob;
				naviInfo.IsCreateNew = false;
			}
			else
			{
				naviInfo.OriginalJob = Job.CreateNewJob(JobType.Sync) as SyncJob;
				naviInfo.IsCreateNew = true;
			}

			// Stored under the backup job-utility key even though it holds sync data, so the
			// target view must read that same key.
			parameter.Add(StringConstant.PARAM_KEY_BACKUP_JOBUTILITY, naviInfo);
			regionManager.RequestNavigate("MainRegion", SyncFolderSelectViewUri, parameter);
		}

        public void GotoBackupJobListView(object obj)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object>(GotoBackupJobListView), obj);
                return;
            }

            #region Analytics
            AnalyticsHelper.TrackPageView(AnalyticsHelper.Screens.FileBackupList);
            #endregion

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            // obj is used only when the call is re-queued; the list view gets no parameters.
            regionManager.RequestNavigate("MainRegion", BackupJobListViewUri);
		}

		/// <summary>
		/// The job argument is only forwarded when re-queued; the view is navigated to with no
		/// parameters.
		/// </summary>
		public void GotoBackupTypeSelectionView(BackupJob job)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<BackupJob>(GotoBackupTypeSelectionView), job);
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupTypeSelectionView");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "BackupTypeSelectionView", type);
            regionManager.RequestNavigate("MainRegion", BackupTypeSelectionViewUri);
		}

		/// <summary>
		/// Same steps as GotoBackupTypeSelectionView but for the EX view; obj defaults to null and
		/// is likewise not passed on.
		/// </summary>
		public void GotoBackupTypeSelectionViewEX(BackupJob obj = null)
		{
			if (null == Application.Current)
			{
				return;
			}
			if (!Application.Current.Dispatcher.CheckAccess())
			{
				Application.Current.Dispatcher.BeginInvoke(new Action<BackupJob>(GotoBackupTypeSelectionViewEX), obj);
				return;
			}

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupTypeSelectionViewEX");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "BackupTypeSelectionViewEX", type);
			regionManager.RequestNavigate("MainRegion", BackupTypeSelectionViewEXUri);
		}

        /// <summary>
        /// navigate to OnlineStorageSelectionView
        /// </summary>
        public void GotoBackupOnlineStorageSelectionViewViaParameters(NavigationParameters parameter)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<NavigationParameters>(GotoBackupOnlineStorageSelectionViewViaParameters), parameter);
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.OnlineStorageSelectionView");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "OnlineStorageSelectionView", type);
            regionManager.RequestNavigate("MainRegion", BackupOnlineStorageSelectionViewUri, parameter);
		}

        /// <summary>
        /// navigate to OnlineStorageSelectionView
        /// </summary>
        public void GotoBackupOnlineStorageSelectionView(BackupJob job, OnlineTarget onlineTarget = OnlineTarget.OneDrive)
        {
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<BackupJob, OnlineTarget>(GotoBackupOnlineStorageSelectionView), job, onlineTarget);
                return;
            }
 
			IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
			if (null == regionManager)
			{
				throw new ArgumentNullException("IRegionManager");
			}

			Type type = backupAssembly.GetType("BackItUp.Modules.Backup.OnlineStorageSelectionView");
			if (null == type)
			{
				return;
			}
			AddView("MainRegion", "OnlineStorageSelectionView", type);

			NavigationParameters parameter = new NavigationParameters();

			BackupNaviInfo naviInfo = new BackupNaviInfo();
			// Overwritten in both branches below; the null-job branch replaces it with a fresh
			// backup job.
			naviInfo.OriginalJob = job;
			naviInfo.TempJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
			// Same OriginalJob/TempJob/IsCreateNew pairing as the sync flow, using BackupNaviInfo
			// and fresh backup jobs.
			if (null != job)
			{
				naviInfo.OriginalJob = job;
				naviInfo.IsCreateNew = false;
			}
			else
			{
				naviInfo.OriginalJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
				naviInfo.IsCreateNew = true;
			}
            // The online-storage target is set on the working copy for both new and existing jobs,
            // with OneDrive when the caller gives no target; the caller's job is left as it is.
            naviInfo.TempJob.JobTarget = JobTarget.OnlineStorage;
            naviInfo.TempJob.ExtendJobTarget.OnlineTarget = onlineTarget;

			parameter.Add(StringConstant.PARAM_KEY_BACKUP_JOBUTILITY, naviInfo);
			regionManager.RequestNavigate("MainRegion", BackupOnlineStorageSelectionViewUri, parameter);
        }

        /// <summary>
        /// navigate to BackupSourcesView
        /// </summary>
        public void GotoBackupSourcesView(BackupJob backupJob, BackupTargetOnlineDeviceInfo onlineDeviceInfo)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<BackupJob, BackupTargetOnlineDeviceInfo>(GotoBackupSourcesView), backupJob, onlineDeviceInfo);
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupSourcesView");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "BackupSourcesView", type);

            NavigationParameters parameter = new NavigationParameters();

			BackupNaviInfo naviInfo = new BackupNaviInfo();
			naviInfo.OriginalJob = backupJob;
			naviInfo.TempJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
			if (null != backupJob)
			{
				naviInfo.OriginalJob = backupJob;
				naviInfo.IsCreateNew = false;
			}
			else
			{
				naviInfo.OriginalJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
				naviInfo.IsCreateNew = true;
			}

            // With no device info the working copy keeps its defaults; with it, the target path
            // and online-storage target are always set, but the account email and online target
            // only for a new job, so editing keeps the existing job's values.
            if (null != onlineDeviceInfo)
            {
                string cloudPath = CloudHelper.GetRootPath();
                naviInfo.TempJob.TargetPath = cloudPath;
                naviInfo.TempJob.JobTarget = JobTarget.OnlineStorage;
                if (naviInfo.IsCreateNew)
                {
                    // A fresh job may lack an Option, so one is created before the email is
                    // written into it.
                    if (null == naviInfo.TempJob.Option)
                    {
                        naviInfo.TempJob.Option = new BackupOption();
                    }
                    naviInfo.TempJob.Option.OnlineUserEmail = CloudExtension.GetEmail(onlineDeviceInfo.CloudEntity);
                    naviInfo.TempJob.ExtendJobTarget.OnlineTarget = onlineDeviceInfo.OnlineTarget;
                }
            }

			// Update rather than Add on a freshly created parameter set, so the key ends up with
			// exactly this naviInfo either way.
			parameter.Update(StringConstant.PARAM_KEY_BACKUP_JOBUTILITY, naviInfo);
			regionManager.RequestNavigate("MainRegion", BackupSourcesViewUri, parameter);
        }

        /// <summary>
        /// The re-queue delegate is built as Action&lt;object, bool&gt;, which binds to this
        /// overload and not to the device-info one.
        /// </summary>
        public void GotoBackupSourcesView(object obj, bool isSnapshot = true)
        {
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object, bool>(GotoBackupSourcesView), obj, isSnapshot);
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupSourcesView");
            if (null == type)
            { 
                return;
            }
            AddView("MainRegion", "BackupSourcesView", type);

            NavigationParameters parameter = new NavigationParameters();

            // A non-BackupJob obj becomes null and starts a new job, as in the other backup flows.
            BackupJob originalJob = obj as BackupJob;
            BackupNaviInfo naviInfo = new BackupNaviInfo();
            naviInfo.OriginalJob = originalJob;
            naviInfo.TempJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
            if (null != originalJob)
            {
                naviInfo.OriginalJob = originalJob;
                naviInfo.IsCreateNew = false;
            }
            else
            {
                naviInfo.OriginalJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
                naviInfo.IsCreateNew = true;
            }

            // isSnapshot decides the copy-backup flag on both jobs; since OriginalJob is the
            // caller's own object when one is passed, its flag is changed in place too; for
            // example, isSnapshot false with an existing job sets IsCopyBackup true on that job
            // before the view opens.
            if(!isSnapshot)
            {
                naviInfo.OriginalJob.ExtendJobTarget.IsCopyBackup = true;
                naviInfo.TempJob.ExtendJobTarget.IsCopyBackup = true;
            }
            else
            {
                naviInfo.OriginalJob.ExtendJobTarget.IsCopyBackup = false;
                naviInfo.TempJob.ExtendJobTarget.IsCopyBackup = false;
            }

            parameter.Update(StringConstant.PARAM_KEY_BACKUP_JOBUTILITY, naviInfo);
            regionManager.RequestNavigate("MainRegion", BackupSourcesViewUri, parameter);
		}
        /// <summary>
        /// navigate to BackupSourcesView
        /// </summary>
		public void GotoBackupSourcesViewViaParameters(NavigationParameters parameter)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<NavigationParameters>(GotoBackupSourcesViewViaParameters), parameter);
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupSourcesView");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "BackupSourcesView", type);
            regionManager.RequestNavigate("MainRegion", BackupSourcesViewUri, parameter);
        }

        /// <summary>
        /// navigate to BackupTargetEXView
        /// </summary>
        public void GotoBackupTargetView(object obj)
        {
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object>(GotoBackupTargetView), obj);
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupTargetEXView");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "BackupTargetEXView", type);

            NavigationParameters parameter = new NavigationParameters();

			BackupJob originalJob = obj as BackupJob;
			BackupNaviInfo naviInfo = new BackupNaviInfo();
			naviInfo.OriginalJob = originalJob;
			naviInfo.TempJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
			if (null != originalJob)
			{
				naviInfo.OriginalJob = originalJob;
				naviInfo.IsCreateNew = false;
			}
			else
			{
				naviInfo.OriginalJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
				naviInfo.IsCreateNew = true;
			}

			// Add on a fresh parameter set, so this is the only entry under the key.
			parameter.Add(StringConstant.PARAM_KEY_BACKUP_JOBUTILITY, naviInfo);
			regionManager.RequestNavigate("MainRegion", BackupTargetViewUri, parameter);
        }

        /// <summary>
        /// navigate to BackupOptionView
        /// </summary>
        public void GotoBackupOptionViewViaParameters(NavigationParameters parameter)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<NavigationParameters>(GotoBackupOptionViewViaParameters), parameter);
                return;
            }

            IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            if (null == regionManager)
            {
                throw new ArgumentNullException("IRegionManager");
            }

            Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupOptionView");
            if (null == type)
            {
                return;
            }
            AddView("MainRegion", "BackupOptionView", type);
            regionManager.RequestNavigate("MainRegion", BackupOptionViewUri, parameter);
        }

        /// <summary>
        /// Builds a fresh BackupNaviInfo from obj, with the caller's job as OriginalJob or a
        /// placeholder for a new job, and opens the option view.
        /// </summary>
        public void GotoBackupOptionView(object obj)
        {
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object>(GotoBackupOptionView), obj);
                return;
            }

			IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
			if (null == regionManager)
			{
				throw new ArgumentNullException("IRegionManager");
			}

			Type type = backupAssembly.GetType("BackItUp.Modules.Backup.BackupOptionView");
			if (null == type)
			{
				return;
			}
			AddView("MainRegion", "BackupOptionView", type);

			NavigationParameters parameter = new NavigationParameters();

			BackupJob originalJob = obj as BackupJob;
			BackupNaviInfo naviInfo = new BackupNaviInfo();
			naviInfo.OriginalJob = originalJob;
			naviInfo.TempJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
			if (null != originalJob)
			{
				naviInfo.OriginalJob = originalJob;
				naviInfo.IsCreateNew = false;
			}
			else
			{
				naviInfo.OriginalJob = Job.CreateNewJob(JobType.Backup) as BackupJob;
				naviInfo.IsCreateNew = true;
			}

			parameter.Add(StringConstant.PARAM_KEY_BACKUP_JOBUTILITY, naviInfo);
			regionManager.RequestNavigate("MainRegion", BackupOptionViewUri, parameter);
        }

        /// <summary>
        /// Unlike the backup flows, no navigation-info wrapper or working copy is built; the job
        /// and the optional restore data go straight into the parameters.
        /// </summary>
        public void GotoRestoreSourcesView(object obj, object uiRestoreData = null)
        {
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object, object>(GotoRestoreSourcesView), obj, uiRestoreData);
                return;
            }

			IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
			if (null == regionManager)
			{
				throw new ArgumentNullException("IRegionManager");
			}

            Type type = restoreAssembly.GetType("BackItUp.Modules.Restore.RestoreSourcesViewEX");
			if (null == type)
			{
				return;
			}
            AddView("MainRegion", "RestoreSourcesViewEX", type);

			NavigationParameters parameter = new NavigationParameters();

			// A non-BackupJob obj is passed on as null, and uiRestoreData defaults to null, so the
			// restore view must handle missing values under both keys.
			BackupJob backupJob = obj as BackupJob;
			parameter.Add(StringConstant.PARAM_KEY_RESTORE_JOBUTILITY, backupJob);
            parameter.Add(StringConstant.PARAM_KEY_RESTORE_BROWSEUIRESTOREDATA, uiRestoreData);

            regionManager.RequestNavigate("MainRegion", RestoreSourcesViewUri, parameter);
        }

        /// <summary>
		/// navigate to the smartphone backup page
		/// </summary>
        public void GotoMobileBackupView(object obj)
		{
            if (null == Application.Current)
            {
                return;
            }
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action<object>(GotoMobileBackupView), obj);
                return;
            }

			IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
			if (null == regionManager)
			{
				throw new ArgumentNullException("IRegionManager");
			}

			// obj is used only when the call is re-queued; the smartphone page gets no parameters.
			regionManager.RequestNavigate("MainRegion", MobileBackupViewUri);
		}
		#endregion
	}
}
